/*
 * Prints one RFID label on a USB-attached printer and reports the outcome through rData.
 * StartPrint, called on a UI thread, shows a frmProgress window, starts PrintLabel on a worker
 * thread, and then polls rData.ErrorCode while pumping messages so that the worker's Invoke calls
 * on FRM can run. PrintLabel reads layout coordinates and captions from a fixed INI template and
 * draws the form through PTXLIB. It then writes and verifies the tag, and ends by setting
 * ErrorCode to "0" or "-1". The two threads share FRM, pData and rData, and ErrorCode is the only
 * signal between them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BRARIVO.CLASS;
using System.Diagnostics;

namespace BRARIVO
{
    /// <summary>
    /// One instance drives one job at a time, because StartPrint replaces FRM and worker on every
    /// call.
    /// </summary>
    class print
    {
        /// <summary>
        /// These imports let StartPrint bring the progress window to the front by its title.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// StartPrint passes SW_SHOWNORMAL to ShowWindowAsync, which shows the window at its normal
        /// size and position, restoring it if minimized.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;

        string ReturnValue = string.Empty;
        /// <summary>
        /// StartPrint creates FRM, and the worker touches it only through Invoke, because its
        /// controls belong to the thread that created it.
        /// </summary>
        frmProgress FRM;

        /// <summary>
        /// Must be assigned before StartPrint, because PrintLabel reads its fields without checking
        /// for null.
        /// </summary>
        public PrintData pData { get; set; }
        /// <summary>
        /// Shared result object: the worker writes ErrorCode and ErrorMsg and StartPrint polls
        /// ErrorCode, so ErrorCode must be non-null when StartPrint begins.
        /// </summary>
        public ReturnData rData { get; set; }

        Thread worker = null;
        /// <summary>
        /// Blocks the caller for up to 30 seconds, plus up to 5 seconds of Join on a timeout, while
        /// DoEvents keeps the UI responsive. It returns the same rData object with ErrorCode "0" on
        /// success or "-1" on failure or timeout.
        /// </summary>
        public ReturnData StartPrint()
        {
            // Each call gets a new form, and Show is non-modal, so control returns here to start
            // the worker.
            FRM = new frmProgress();
            FRM.Show();

            // The title matches the Text set in frmProgress.InitializeComponent, so this normally
            // finds the window just shown.
            IntPtr target = FindWindow(null, "PRINTRONIX_T800_PROG");

            // IntPtr.Zero means no window was found, and in that case both foreground calls are
            // skipped.
            if (!target.Equals(IntPtr.Zero))
            {
                ShowWindowAsync(target, SW_SHOWNORMAL);
                SetForegroundWindow(target);
            }

            FRM.TopMost = true;
            FRM.TopLevel = true;
            

            // The worker starts only after FRM exists, because the first step of PrintLabel calls
            // Invoke on FRM.
            worker = new Thread(PrintLabel);
            worker.Start();

            Stopwatch sw = Stopwatch.StartNew();
            bool timeOver = false;
            // The loop ends when the worker sets a non-empty ErrorCode, when the 30000 ms limit
            // passes, or when the worker thread has exited.
            while (rData.ErrorCode.Trim().Length == 0)
            {
                // Example: at 30001 ms elapsed this test passes, timeOver is set and the worker is
                // stopped, even if it was about to finish.
                if (sw.ElapsedMilliseconds > 30000) // 30초 경과
                {
                    timeOver = true;
                    sw.Stop();
                    // The abort unwinds the worker through its catch and finally, so the port
                    // still closes and ErrorCode becomes "-1". The bounded Join waits for that
                    // unwinding, which may end after Abort returns, without hanging on a worker
                    // stuck in a native call.
                    worker.Interrupt();
                    worker.Abort();
                    worker.Join(5000);
                    break;
                }

                // If the worker has already exited, the loop stops without waiting for the
                // timeout, and rData then holds whatever PrintLabel wrote.
                if (!worker.IsAlive) //Thread 종료
                {
                    timeOver = false;
                    sw.Stop();
                    worker.Abort();
                    break;
                }
                // Shows whole elapsed seconds padded to two digits: 7500 ms gives 7, shown as "07"
                // followed by the suffix text. The first pass replaces label3's designer text.
                FRM.label3.Text = (sw.ElapsedMilliseconds / 1000).ToString().PadLeft(2, '0') + " 초 경과";

                // Processes pending messages, including the worker's Invoke requests. Without this
                // call the worker would block on its first Invoke and the loop would run until the
                // timeout.
                Application.DoEvents();

                // Rechecks after DoEvents, because the worker may have written its final ErrorCode
                // while messages were being processed.
                if (rData.ErrorCode.Trim().Length > 0) { break; }
            }

            // On a timeout, this fixed code and message replace whatever the worker wrote in its
            // catch block.
            if (timeOver)
            {
                rData.ErrorCode = "-1";
                rData.ErrorMsg = "시간오버로 인쇄가 종료되었습니다.";
            }
            // The form is hidden and disposed whichever way the loop ended, which is why each call
            // builds a new frmProgress.
            FRM.Hide();
            FRM.Dispose();
            return rData;
        }

        /// <summary>
        /// Worker body. Every stage updates FRM through Invoke, on the thread that made it, which
        /// StartPrint keeps pumping with DoEvents. Any exception, including a non-numeric template
        /// value, becomes ErrorCode "-1" with the exception message.
        /// </summary>
        public void PrintLabel()
        {
            // Clearing both fields at entry lets StartPrint treat any later non-empty ErrorCode as
            // this run's result.
            rData.ErrorCode = string.Empty;
            rData.ErrorMsg = string.Empty;
            try
            {

                // Invoke blocks this thread until the UI thread runs the delegate. Value goes from
                // 0 to 1 here, and a successful run makes four such steps, ending at 4 of the
                // bar's maximum of 10.
                FRM.Invoke((MethodInvoker)delegate
                {
                    FRM.label2.Text = "라벨인쇄위치를 정열하고 있습니다.";
                    FRM.progressBar1.Value++;
                });

                // The template path is fixed. Every coordinate and caption below comes from the
                // layout section of this file, and the font name comes from another section of it.
                INI INIFILE = new INI(@"C:\BRARIVO_Install\INI\100X50_01.INI");

                string INI_SEC = @"라벨인쇄양식";
                string DOWNLOAD_FONTNAME = INIFILE.GetIniValue("설정", "DOWNLOAD_FONTNAME");

                try
                {
                    // Any exception from the exit call is swallowed, so a failure there never
                    // stops the job.
                    PTXLIB.PTXA_DLLexit();
                }
                catch { }

                // A return of 1 from openport is treated as no printer found. The throw skips
                // every later step, but the finally block still calls closeport.
                if (PTXLIB.openport("USB") == 1) { throw new Exception("USB에 연결된 PRINTRONIX T830 프린터를 찾을수 없습니다."); }
                // DLLinit follows a successful openport. Scale, JobSetup and FormSetup then run
                // before CreateForm.
                PTXLIB.PTXA_DLLinit();

                PTXLIB.PTXA_Scale(300, 300);
                PTXLIB.PTXA_JobSetup(7, 180);
                PTXLIB.PTXA_FormSetup(2, 1);
                // The returned value is the form handle passed as the first argument to every
                // draw, text, RFID and print call below.
                Int32 labelForm = PTXLIB.PTXA_CreateForm("melsaroform_001");
                // 기본폰트.
                PTXLIB.PTXA_FontSetup(0, DOWNLOAD_FONTNAME);
                PTXLIB.PTXA_FontSetup(3, "UTF8");

                FRM.Invoke((MethodInvoker)delegate
                {
                    FRM.label2.Text = "RFID TAG 를 WRITE 하고 있습니다.";
                    FRM.progressBar1.Value++;
                });
                // 1. 일반설정
                int OFFSET_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "인쇄시작점X"));
                // These two offsets are added to every y (row) and x (column) below, shifting the
                // whole layout at once. For example, with OFFSET_Y 10 and a box start y of 20, the
                // box starts at row 30.
                int OFFSET_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "인쇄시작점Y"));

                // 2. 박스 설정
                int DRAW_BOX_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "박스인쇄_두께"));
                int DRAW_BOX_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "박스인쇄_시작y"));
                int DRAW_BOX_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "박스인쇄_시작x"));
                int DRAW_BOX_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "박스인쇄_박스높이"));
                int DRAW_BOX_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "박스인쇄_박스넓이"));
                // Thickness is passed unchanged, while both start and end coordinates get the same
                // offsets, so the box keeps its size when the offsets change.
                PTXLIB.PTXA_DrawBox(labelForm, DRAW_BOX_LINETHINK, DRAW_BOX_STARTY + OFFSET_Y, DRAW_BOX_STARTX + OFFSET_X, DRAW_BOX_ENDY + OFFSET_Y, DRAW_BOX_ENDX + OFFSET_X);

                // 3. 선긋기 가로1 설정
                int DRAW_LINE_W1_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄1_두께"));
                // Each line group reads thickness, start y, start x, end y and end x in that order
                // and draws one line. The four horizontal groups differ only in their keys.
                int DRAW_LINE_W1_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄1_시작y"));
                int DRAW_LINE_W1_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄1_시작x"));
                int DRAW_LINE_W1_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄1_종료y"));
                int DRAW_LINE_W1_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄1_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_W1_LINETHINK, DRAW_LINE_W1_STARTY + OFFSET_Y, DRAW_LINE_W1_STARTX + OFFSET_X, DRAW_LINE_W1_ENDY + OFFSET_Y, DRAW_LINE_W1_ENDX + OFFSET_X);

                // 4. 선긋기 가로2 설정
                int DRAW_LINE_W2_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄2_두께"));
                int DRAW_LINE_W2_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄2_시작y"));
                int DRAW_LINE_W2_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄2_시작x"));
                int DRAW_LINE_W2_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄2_종료y"));
                int DRAW_LINE_W2_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄2_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_W2_LINETHINK, DRAW_LINE_W2_STARTY + OFFSET_Y, DRAW_LINE_W2_STARTX + OFFSET_X, DRAW_LINE_W2_ENDY + OFFSET_Y, DRAW_LINE_W2_ENDX + OFFSET_X);

                // 5. 선긋기 가로3 설정
                int DRAW_LINE_W3_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄3_두께"));
                int DRAW_LINE_W3_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄3_시작y"));
                int DRAW_LINE_W3_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄3_시작x"));
                int DRAW_LINE_W3_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄3_종료y"));
                int DRAW_LINE_W3_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄3_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_W3_LINETHINK, DRAW_LINE_W3_STARTY + OFFSET_Y, DRAW_LINE_W3_STARTX + OFFSET_X, DRAW_LINE_W3_ENDY + OFFSET_Y, DRAW_LINE_W3_ENDX + OFFSET_X);

                // 6. 선긋기 가로4 설정
                int DRAW_LINE_W4_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄4_두께"));
                int DRAW_LINE_W4_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄4_시작y"));
                int DRAW_LINE_W4_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄4_시작x"));
                int DRAW_LINE_W4_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄4_종료y"));
                int DRAW_LINE_W4_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "가로인쇄4_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_W4_LINETHINK, DRAW_LINE_W4_STARTY + OFFSET_Y, DRAW_LINE_W4_STARTX + OFFSET_X, DRAW_LINE_W4_ENDY + OFFSET_Y, DRAW_LINE_W4_ENDX + OFFSET_X);

                // 7. 선긋기 세로1 설정
                int DRAW_LINE_H1_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄1_두께"));
                // The three vertical groups call DrawLine exactly like the horizontal ones, so the
                // direction of each line comes only from its INI values.
                int DRAW_LINE_H1_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄1_시작y"));
                int DRAW_LINE_H1_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄1_시작x"));
                int DRAW_LINE_H1_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄1_종료y"));
                int DRAW_LINE_H1_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄1_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_H1_LINETHINK, DRAW_LINE_H1_STARTY + OFFSET_Y, DRAW_LINE_H1_STARTX + OFFSET_X, DRAW_LINE_H1_ENDY + OFFSET_Y, DRAW_LINE_H1_ENDX + OFFSET_X);

                // 8. 선긋기 세로2 설정
                int DRAW_LINE_H2_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄2_두께"));
                int DRAW_LINE_H2_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄2_시작y"));
                int DRAW_LINE_H2_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄2_시작x"));
                int DRAW_LINE_H2_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄2_종료y"));
                int DRAW_LINE_H2_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄2_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_H2_LINETHINK, DRAW_LINE_H2_STARTY + OFFSET_Y, DRAW_LINE_H2_STARTX + OFFSET_X, DRAW_LINE_H2_ENDY + OFFSET_Y, DRAW_LINE_H2_ENDX + OFFSET_X);

                // 9. 선긋기 세로3 설정
                int DRAW_LINE_H3_LINETHINK = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄3_두께"));
                int DRAW_LINE_H3_STARTY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄3_시작y"));
                int DRAW_LINE_H3_STARTX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄3_시작x"));
                int DRAW_LINE_H3_ENDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄3_종료y"));
                int DRAW_LINE_H3_ENDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "세로인쇄3_종료x"));
                PTXLIB.PTXA_DrawLine(labelForm, DRAW_LINE_H3_LINETHINK, DRAW_LINE_H3_STARTY + OFFSET_Y, DRAW_LINE_H3_STARTX + OFFSET_X, DRAW_LINE_H3_ENDY + OFFSET_Y, DRAW_LINE_H3_ENDX + OFFSET_X);

                // 10. 좌 타이틀 1 - 물품분류번호.
                int LEFT_TITLE_LINE1_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_분류번호_y"));
                // Each text block reads y, x and two size values passed as VE and HE. Offsets are
                // added to y and x only, so text size never changes with the offsets.
                int LEFT_TITLE_LINE1_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_분류번호_x"));
                int LEFT_TITLE_LINE1_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_분류번호_v"));
                int LEFT_TITLE_LINE1_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_분류번호_h"));
                String LEFT_TITLE_LINE1_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "좌타이틀_분류번호_문자");
                // '*' becomes 'x' before encoding. The text is sent as UTF-8, the encoding the
                // printer was set to above, whatever the machine's code page.
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_TITLE_LINE1_POINT_Y + OFFSET_Y, LEFT_TITLE_LINE1_POINT_X + OFFSET_X, LEFT_TITLE_LINE1_POINT_V, LEFT_TITLE_LINE1_POINT_H, Encoding.UTF8.GetBytes(LEFT_TITLE_LINE1_TITLETEXT.Replace("*", "x")));

                // 11. 좌 타이틀 2 - 품명.
                int LEFT_TITLE_LINE2_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_품명_y"));
                int LEFT_TITLE_LINE2_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_품명_x"));
                int LEFT_TITLE_LINE2_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_품명_v"));
                int LEFT_TITLE_LINE2_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_품명_h"));
                String LEFT_TITLE_LINE2_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "좌타이틀_품명_문자");
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_TITLE_LINE2_POINT_Y + OFFSET_Y, LEFT_TITLE_LINE2_POINT_X + OFFSET_X, LEFT_TITLE_LINE2_POINT_V, LEFT_TITLE_LINE2_POINT_H, Encoding.UTF8.GetBytes(LEFT_TITLE_LINE2_TITLETEXT.Replace("*", "x")));

                // 12. 좌 타이틀 3 - 규격명.
                int LEFT_TITLE_LINE3_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_규격명_y"));
                int LEFT_TITLE_LINE3_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_규격명_x"));
                int LEFT_TITLE_LINE3_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_규격명_v"));
                int LEFT_TITLE_LINE3_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_규격명_h"));
                String LEFT_TITLE_LINE3_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "좌타이틀_규격명_문자");
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_TITLE_LINE3_POINT_Y + OFFSET_Y, LEFT_TITLE_LINE3_POINT_X + OFFSET_X, LEFT_TITLE_LINE3_POINT_V, LEFT_TITLE_LINE3_POINT_H, Encoding.UTF8.GetBytes(LEFT_TITLE_LINE3_TITLETEXT.Replace("*", "x")));

                // 13. 좌 타이틀 4 - 비고.
                int LEFT_TITLE_LINE4_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_비고_y"));
                int LEFT_TITLE_LINE4_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_비고_x"));
                int LEFT_TITLE_LINE4_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_비고_v"));
                int LEFT_TITLE_LINE4_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌타이틀_비고_h"));
                String LEFT_TITLE_LINE4_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "좌타이틀_비고_문자");
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_TITLE_LINE4_POINT_Y + OFFSET_Y, LEFT_TITLE_LINE4_POINT_X + OFFSET_X, LEFT_TITLE_LINE4_POINT_V, LEFT_TITLE_LINE4_POINT_H, Encoding.UTF8.GetBytes(LEFT_TITLE_LINE4_TITLETEXT.Replace("*", "x")));

                // 14. 우 타이틀 1 - 취득단가.
                int RIGHT_TITLE_LINE1_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득단가_y"));
                // The right-hand captions follow the same pattern as the left-hand ones, with
                // their own keys.
                int RIGHT_TITLE_LINE1_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득단가_x"));
                int RIGHT_TITLE_LINE1_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득단가_v"));
                int RIGHT_TITLE_LINE1_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득단가_h"));
                String RIGHT_TITLE_LINE1_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "우타이틀_취득단가_문자");
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, RIGHT_TITLE_LINE1_POINT_Y + OFFSET_Y, RIGHT_TITLE_LINE1_POINT_X + OFFSET_X, RIGHT_TITLE_LINE1_POINT_V, RIGHT_TITLE_LINE1_POINT_H, Encoding.UTF8.GetBytes(RIGHT_TITLE_LINE1_TITLETEXT.Replace("*", "x")));

                // 15. 우 타이틀 2 - 취득일자.
                int RIGHT_TITLE_LINE2_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득일자_y"));
                int RIGHT_TITLE_LINE2_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득일자_x"));
                int RIGHT_TITLE_LINE2_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득일자_v"));
                int RIGHT_TITLE_LINE2_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우타이틀_취득일자_h"));
                String RIGHT_TITLE_LINE2_TITLETEXT = INIFILE.GetIniValue(INI_SEC, "우타이틀_취득일자_문자");
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, RIGHT_TITLE_LINE2_POINT_Y + OFFSET_Y, RIGHT_TITLE_LINE2_POINT_X + OFFSET_X, RIGHT_TITLE_LINE2_POINT_V, RIGHT_TITLE_LINE2_POINT_H, Encoding.UTF8.GetBytes(RIGHT_TITLE_LINE2_TITLETEXT.Replace("*", "x")));

                // 16. 좌 밸류 1 - 물품분류번호.
                int LEFT_VALUE_LINE1_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_분류번호_y"));
                // Value blocks take position and size from the INI file but take their text from
                // pData. A null field throws NullReferenceException and ends the job with
                // ErrorCode "-1". Example: g2bNo "12*34" prints as "12x34".
                int LEFT_VALUE_LINE1_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_분류번호_x"));
                int LEFT_VALUE_LINE1_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_분류번호_v"));
                int LEFT_VALUE_LINE1_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_분류번호_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_VALUE_LINE1_POINT_Y + OFFSET_Y, LEFT_VALUE_LINE1_POINT_X + OFFSET_X, LEFT_VALUE_LINE1_POINT_V, LEFT_VALUE_LINE1_POINT_H, Encoding.UTF8.GetBytes(pData.g2bNo.Replace("*", "x")));

                // 17. 좌 밸류 2 - 품명.
                int LEFT_VALUE_LINE2_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_품명_y"));
                int LEFT_VALUE_LINE2_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_품명_x"));
                int LEFT_VALUE_LINE2_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_품명_v"));
                int LEFT_VALUE_LINE2_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_품명_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_VALUE_LINE2_POINT_Y + OFFSET_Y, LEFT_VALUE_LINE2_POINT_X + OFFSET_X, LEFT_VALUE_LINE2_POINT_V, LEFT_VALUE_LINE2_POINT_H, Encoding.UTF8.GetBytes(pData.thngNm.Replace("*", "x")));

                // 18. 좌 밸류 3 - 규격명.
                int LEFT_VALUE_LINE3_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_규격명_y"));
                int LEFT_VALUE_LINE3_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_규격명_x"));
                int LEFT_VALUE_LINE3_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_규격명_v"));
                int LEFT_VALUE_LINE3_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_규격명_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_VALUE_LINE3_POINT_Y + OFFSET_Y, LEFT_VALUE_LINE3_POINT_X + OFFSET_X, LEFT_VALUE_LINE3_POINT_V, LEFT_VALUE_LINE3_POINT_H, Encoding.UTF8.GetBytes(pData.thngIdntfcNm.Replace("*", "x")));

                // 19. 좌 밸류 4 - 비고.
                int LEFT_VALUE_LINE4_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_비고_y"));
                int LEFT_VALUE_LINE4_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_비고_x"));
                int LEFT_VALUE_LINE4_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_비고_v"));
                int LEFT_VALUE_LINE4_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "좌밸류_비고_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, LEFT_VALUE_LINE4_POINT_Y + OFFSET_Y, LEFT_VALUE_LINE4_POINT_X + OFFSET_X, LEFT_VALUE_LINE4_POINT_V, LEFT_VALUE_LINE4_POINT_H, Encoding.UTF8.GetBytes(pData.rm.Replace("*", "x")));

                // 20. 우 밸류 1 - 취득단가.
                int RIGHT_VALUE_LINE1_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득단가_y"));
                // Amount and date are printed exactly as the strings in pData, with no parsing or
                // formatting.
                int RIGHT_VALUE_LINE1_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득단가_x"));
                int RIGHT_VALUE_LINE1_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득단가_v"));
                int RIGHT_VALUE_LINE1_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득단가_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, RIGHT_VALUE_LINE1_POINT_Y + OFFSET_Y, RIGHT_VALUE_LINE1_POINT_X + OFFSET_X, RIGHT_VALUE_LINE1_POINT_V, RIGHT_VALUE_LINE1_POINT_H, Encoding.UTF8.GetBytes(pData.acqsAmt.Replace("*", "x")));

                // 21. 우 밸류 2 - 취득일자.
                int RIGHT_VALUE_LINE2_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득일자_y"));
                int RIGHT_VALUE_LINE2_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득일자_x"));
                int RIGHT_VALUE_LINE2_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득일자_v"));
                int RIGHT_VALUE_LINE2_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "우밸류_취득일자_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, RIGHT_VALUE_LINE2_POINT_Y + OFFSET_Y, RIGHT_VALUE_LINE2_POINT_X + OFFSET_X, RIGHT_VALUE_LINE2_POINT_V, RIGHT_VALUE_LINE2_POINT_H, Encoding.UTF8.GetBytes(pData.acqsDte.Replace("*", "x")));


                // 22. 최하단 기타.
                int ETC_VALUE_POINT_Y = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "최하단_기타_y"));
                // The bottom line prints pData.etc with the same offsets and '*' replacement as
                // the other values.
                int ETC_VALUE_POINT_X = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "최하단_기타_x"));
                int ETC_VALUE_POINT_V = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "최하단_기타_v"));
                int ETC_VALUE_POINT_H = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "최하단_기타_h"));
                PTXLIB.PTXA_PrintTextCH_POINT(labelForm, ETC_VALUE_POINT_Y + OFFSET_Y, ETC_VALUE_POINT_X + OFFSET_X, ETC_VALUE_POINT_V, ETC_VALUE_POINT_H, Encoding.UTF8.GetBytes(pData.etc.Replace("*", "x")));

                // 23. 추가문구.
                string ADD_USE_YN = INIFILE.GetIniValue(INI_SEC, "공급자추가문구인쇄여부");
                // Only a trimmed value of exactly "1" turns the extra text on; "Y", "true" or "01"
                // all leave it off.
                if (ADD_USE_YN.Trim() == "1")
                {
                    string ADD_TEXT = INIFILE.GetIniValue(INI_SEC, "공급자추가문구");
                    // When the extra text is on, all four numbers must parse even if the text is
                    // blank, because they are read before the text is checked.
                    int ADDY = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "공급자추가문구_y"));
                    int ADDX = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "공급자추가문구_x"));
                    int ADDV = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "공급자추가문구_v"));
                    int ADDH = Int32.Parse(INIFILE.GetIniValue(INI_SEC, "공급자추가문구_h"));
                    // Blank or whitespace-only text prints nothing.
                    if (ADD_TEXT.Trim().Length > 0) PTXLIB.PTXA_PrintTextCH_POINT(labelForm, ADDY + OFFSET_Y, ADDX + OFFSET_X, ADDV, ADDH, Encoding.UTF8.GetBytes(ADD_TEXT.Replace("*", "x")));
                }

                // The tag data gets the same '*' to 'x' replacement as the printed text. The 128
                // and "H" passed here are also passed to VerifyRFID below, so change them
                // together.
                PTXLIB.PTXA_SetupRFID(128, false, "H", 0, pData.rfidTagNo.Replace("*", "x"));

                // Write, verify and print run in this order on the same form handle, and the tag
                // is read back only after PrintForm.
                PTXLIB.PTXA_WriteRFID(labelForm, "", "EPC");
                PTXLIB.PTXA_VerifyRFID(labelForm, "", "EPC", 128, "H");
                PTXLIB.PTXA_PrintForm(labelForm);

                FRM.Invoke((MethodInvoker)delegate
                {
                    FRM.label2.Text = "프린터로 데이터전송을 완료했습니다.\r\nVerify 및 인쇄하고 있습니다.";
                    FRM.progressBar1.Value++;
                });

                // A null pointer from PTXA_Read gives a null string, so Replace throws and the job
                // ends with ErrorCode "-1". Every CR LF pair is removed before comparing.
                string readtag = Marshal.PtrToStringAnsi(PTXLIB.PTXA_Read("\r\n")).Replace("\r\n", "");
                // Together the two checks require the trimmed read value to equal the trimmed
                // rfidTagNo. Against "ABCD", the length check rejects "ABC", and the prefix check,
                // now over the full length, rejects "ABCE". The comparison uses rfidTagNo as
                // given, without the replacement applied at SetupRFID.
                if (!(readtag.Trim().Length == pData.rfidTagNo.Trim().Length)) { throw new Exception("Verify Tag 를 통과하지 못했습니다.태그를 폐기하십시오.1"); }
                if (pData.rfidTagNo.Trim().Substring(0, readtag.Trim().Length) != readtag.Trim()) { throw new Exception("Verify Tag 를 통과하지 못했습니다.태그를 폐기하십시오.2"); }

                // Reached only when verification passed; the blue background and the fourth
                // progress step mark success.
                FRM.Invoke((MethodInvoker)delegate
                {
                    FRM.BackColor = System.Drawing.Color.Blue;
                    FRM.label2.Text = "완료되었습니다.";
                    FRM.progressBar1.Value++;
                });
                // Because "0" is set last, StartPrint sees success only after every printer call
                // and the UI update above have finished.
                rData.ErrorCode = "0";
                rData.ErrorMsg = "";
            }
            catch (Exception ee)
            {
                // The exception's message becomes ErrorMsg unchanged, so the texts thrown above
                // reach the caller as written.
                rData.ErrorCode = "-1";
                rData.ErrorMsg = ee.Message;
            }
            finally
            {
                try
                {
                    // Exceptions from closeport are swallowed, so a close failure never replaces
                    // the result already in rData.
                    PTXLIB.closeport();
                }
                catch { }
            }
        }
    }
}
