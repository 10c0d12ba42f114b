/*
 * Stand-in for the Printronix T830 printer and its driver PTXLIB.dll: a device, not rebuilt. Built
 * as libPTXLIB.so beside BRARIVO.exe for Mono, with only the exports that print.cs calls.
 *
 * The USB printer is the file named by the environment variable PTXLIB_USB. Each setup, drawing,
 * text and print call appends one line with its arguments to it, so the file shows the label as
 * the printer received it; text is taken up to the zero that ends its bytes. The RFID tag holds
 * `length` bits, that is length/4 hex digits: a longer number is cut there, and the read-back
 * returns what the tag holds.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *port;
static int rfid_length;
static char rfid_data[256];
static char tag[256];
static char readback[256];
static char reply[512];

static void copy_digits(char *to, const char *from, int bits)
{
    int digits = bits / 4;
    if (digits > 255) digits = 255;
    strncpy(to, from, digits);
    to[digits] = '\0';
}

/* Appends one line to the printer file while the port is open. */
static void send_line(const char *format, ...)
{
    va_list args;
    if (port == NULL) return;
    va_start(args, format);
    vfprintf(port, format, args);
    va_end(args);
    fputc('\n', port);
    fflush(port);
}

void PTXA_DLLinit(void) { }

void PTXA_DLLexit(void) { }

int openport(const char *printername)
{
    const char *path = getenv("PTXLIB_USB");
    if (path == NULL || (port = fopen(path, "a")) == NULL) return 1;
    send_line("openport %s", printername);
    return 0;
}

int closeport(void)
{
    if (port != NULL) fclose(port);
    port = NULL;
    return 0;
}

int PTXA_Scale(int hdpi, int vdpi) { send_line("PTXA_Scale %d %d", hdpi, vdpi); return 0; }

int PTXA_JobSetup(int mode, int value) { send_line("PTXA_JobSetup %d %d", mode, value); return 0; }

int PTXA_FormSetup(int mode, int value) { send_line("PTXA_FormSetup %d %d", mode, value); return 0; }

int PTXA_CreateForm(const char *FormName)
{
    send_line("PTXA_CreateForm %s", FormName);
    return 1;
}

int PTXA_FontSetup(int mode, const char *value) { send_line("PTXA_FontSetup %d %s", mode, value); return 0; }

int PTXA_DrawBox(int lForm, int LT, int SR, int SC, int ER, int EC)
{
    send_line("PTXA_DrawBox %d %d %d %d %d %d", lForm, LT, SR, SC, ER, EC);
    return 0;
}

int PTXA_DrawLine(int lForm, int LT, int SR, int SC, int ER, int EC)
{
    send_line("PTXA_DrawLine %d %d %d %d %d %d", lForm, LT, SR, SC, ER, EC);
    return 0;
}

int PTXA_PrintTextCH_POINT(int lForm, int SR, int SC, int VE, int HE, const char *data)
{
    send_line("PTXA_PrintTextCH_POINT %d %d %d %d %d %s", lForm, SR, SC, VE, HE, data);
    return 0;
}

int PTXA_SetupRFID(int length, int incremental, const char *format, int increment_amount, const char *data)
{
    rfid_length = length;
    strncpy(rfid_data, data, sizeof rfid_data - 1);
    send_line("PTXA_SetupRFID %d %d %s %d %s", length, incremental, format, increment_amount, data);
    return 0;
}

int PTXA_WriteRFID(int lForm, const char *LOCK, const char *membank)
{
    copy_digits(tag, rfid_data, rfid_length);
    send_line("PTXA_WriteRFID %d %s %s", lForm, membank, tag);
    return 0;
}

int PTXA_VerifyRFID(int lForm, const char *UNLOCK, const char *membank, int length, const char *format)
{
    copy_digits(readback, tag, length);
    send_line("PTXA_VerifyRFID %d %s %d %s %s", lForm, membank, length, format, readback);
    return 0;
}

const char *PTXA_PrintForm(int lForm)
{
    send_line("PTXA_PrintForm %d printed", lForm);
    return NULL;
}

const char *PTXA_Read(const char *EndSymbol)
{
    snprintf(reply, sizeof reply, "%s%s", readback, EndSymbol);
    return reply;
}
