/*
 * Declares entry points of the native PTXLIB.dll for port access, form layout, text, barcodes,
 * images and RFID tags. print uses the port, init and exit, setup, form, draw, text, RFID, Read
 * and closeport calls. String parameters marshal as ANSI, the DllImport default. IntPtr returns
 * are native pointers that the caller must convert, as print does for PTXA_Read.
 */
using System;
using System.Runtime.InteropServices;

public class PTXLIB
{
    [DllImport("PTXLIB.dll")]
    public static extern void PTXA_DLLinit();

    [DllImport("PTXLIB.dll")]
    public static extern void PTXA_DLLexit();

    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_GetDllVersion();

    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_PrinterReset();

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_SetupStatus(Int32 mode);

    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_GetStatus();

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_JobSetup(Int32 mode, Int32 value);

    /// <summary>
    /// Returns the handle that every lForm parameter takes; print calls it after Scale, JobSetup
    /// and FormSetup.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_CreateForm(String FormName);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_FormSetup(Int32 mode, Int32 value);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_Scale(Int32 hdpi, Int32 vdpi);

    /// <summary>
    /// print passes y values as SR and ER and x values as SC and EC, each with its offset already
    /// added.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_DrawBox(Int32 lForm, Int32 LT, Int32 SR, Int32 SC, Int32 ER, Int32 EC);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_DrawLine(Int32 lForm, Int32 LT, Int32 SR, Int32 SC, Int32 ER, Int32 EC);

    /// <summary>
    /// Its string data passes through ANSI marshalling, unlike the byte arrays taken by the CH
    /// variants.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_PrintTextEng(Int32 lForm, Int32 SR, Int32 SC, Int32 VE, Int32 HE, String data);

    /// <summary>
    /// The CH variants take raw bytes, so the caller chooses the text encoding; print passes
    /// Encoding.UTF8 bytes to the POINT variant, matching PTXA_FontSetup(3, "UTF8").
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_PrintTextCH(Int32 lForm, Int32 SR, Int32 SC, Int32 VE, Int32 HE, byte[] data);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_PrintTextCH_POINT(Int32 lForm, Int32 SR, Int32 SC, Int32 VE, Int32 HE, byte[] data);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_DownloadPCX(String filename, String logoname);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_PrintImage(Int32 lForm, Int32 SR, Int32 SC, String logoname);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_SetBarcode(Int32 BcdType, Int32 mode, String value);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_PrintBarcode(Int32 lForm, Int32 BcdType, Int32 SR, Int32 SC, String data);

    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_PrintForm(Int32 lForm);

    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_GetFormData(Int32 lForm);

    /// <summary>
    /// print calls this once per label, with incremental false and increment 0, before WriteRFID
    /// and VerifyRFID on the same form.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_SetupRFID(Int32 length, Boolean incremental, String format, Int32 increment_amount, String data);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_WriteRFID(Int32 lForm, String LOCK, String membank);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_VerifyRFID(Int32 lForm, String UNLOCK, String membank, Int32 length, String format);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 PTXA_FontSetup(Int32 mode, String value);

    /// <summary>
    /// Returns a pointer rather than a string; print converts it with Marshal.PtrToStringAnsi
    /// before stripping and comparing it.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern IntPtr PTXA_Read(String EndSymbol);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 about();

    //internal comm command
    [DllImport("PTXLIB.dll")]
    public static extern Int32 openport(string printername);

    [DllImport("PTXLIB.dll")]
    public static extern Int32 openethernet(string ipaddress, Int32 portnumber);

    /// <summary>
    /// print calls this in a finally block, so it also runs after a failed openport or an aborted
    /// worker.
    /// </summary>
    [DllImport("PTXLIB.dll")]
    public static extern Int32 closeport();

    [DllImport("PTXLIB.dll")]
    public static extern Int32 sendcommand(string printercommand);

}
