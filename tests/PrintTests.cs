/*
 * The tests drive a label job end to end by pointing PTXLIB_USB at printer.txt and reading back
 * the lines written there, one per printer call, each starting with the call name and a space.
 * xUnit builds a new instance per test, so the constructor resets that file and variable each
 * time. WithTemplate edits the shared template and puts the text back even when the job throws.
 * Other tests cover the INI reader, the daily log file, and Main's argument check and exit codes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRARIVO.CLASS;
using Xunit;

// The jobs share the printer file, the template and the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRARIVO.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// This is the installed template, so any test that changes it must go through WithTemplate
        /// to have it restored.
        /// </summary>
        const string Template = "C:/BRARIVO_Install/INI/100X50_01.INI";
        /// <summary>
        /// The Verify theory derives its bad tags from this value, by appending a digit or by
        /// replacing the last character with '*'.
        /// </summary>
        const string Tag = "E2801160600002095F3A8C1B12345678";
        static readonly string[] Titles = { "물품분류번호", "품명", "규격명", "비고", "취득단가", "취득일자" };
        /// <summary>
        /// Values has seven entries against six Titles; the seventh fills etc and has no title of
        /// its own.
        /// </summary>
        static readonly string[] Values = { "4321152512345678", "노트북컴퓨터", "LG 15인치", "3층 사무실", "1250000", "2026-12-01", "자산관리팀" };
        readonly string printer;

        public PrintTests()
        {
            // The folder of BRARIVO.exe holds the stand-ins and C:/BRARIVO_Install, as in the README.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // CreateDirectory does nothing when the folder exists, and File.Delete does nothing
            // when the file is missing, so every test starts with no printer output.
            Directory.CreateDirectory("C:/BRARIVO_Install/LOG");
            printer = Path.GetFullPath("printer.txt");
            File.Delete(printer);
            // The variable is process-wide, so a test that clears it affects only itself because
            // the next constructor sets it again.
            Environment.SetEnvironmentVariable("PTXLIB_USB", printer);
        }

        // The classes joined as Program joins them.
        static ReturnData Print(string rfidTagNo)
        {
            // Fills the fields as Program does from its eight arguments, with only the tag varying
            // between tests.
            print p = new print();
            p.pData = new PrintData { g2bNo = Values[0], thngNm = Values[1], thngIdntfcNm = Values[2], rm = Values[3], acqsAmt = Values[4], acqsDte = Values[5], etc = Values[6], rfidTagNo = rfidTagNo };
            p.rData = new ReturnData { ErrorCode = "", ErrorMsg = "" };
            return p.StartPrint();
        }

        static void WithTemplate(string from, string to, Action job)
        {
            string original = File.ReadAllText(Template);
            // Checking for the text first makes a template without it fail the test instead of
            // silently running an unchanged job.
            Assert.Contains(from, original);
            File.WriteAllText(Template, original.Replace(from, to), Encoding.UTF8);
            try { job(); }
            finally { File.WriteAllText(Template, original, Encoding.UTF8); }
        }

        string[] Sent(string call)
        {
            // Matching on the name plus a space keeps a call whose name merely begins with the
            // same text out of the result.
            return File.ReadAllLines(printer, Encoding.UTF8).Where(l => l.StartsWith(call + " ")).ToArray();
        }

        [Fact]
        public void LabelJobPrintsTheLabelAndWritesTheTag()
        {
            // The worker must reach the progress window through its UI thread, as WinForms requires.
            Control.CheckForIllegalCrossThreadCalls = true;
            ReturnData r = Print(Tag);

            Assert.Equal("0", r.ErrorCode);
            Assert.Single(Sent("PTXA_DrawBox"));
            Assert.Equal(7, Sent("PTXA_DrawLine").Length);
            string[] texts = Sent("PTXA_PrintTextCH_POINT");
            foreach (string text in Titles.Concat(Values).Concat(new[] { "납품 : 브라리보 RFID 자산관리" }))
            {
                Assert.Contains(texts, l => l.EndsWith(" " + text));
            }
            // Read as UTF-8 whatever Encoding.Default is, so a title sent in another code page fails.
            Assert.Contains(texts, l => l == "PTXA_PrintTextCH_POINT 1 60 40 10 10 물품분류번호");
            // Single throws on zero or several matches, so exactly one write with EPC and the full
            // tag must be sent.
            Assert.Equal("PTXA_WriteRFID 1 EPC " + Tag, Sent("PTXA_WriteRFID").Single());
            Assert.Single(Sent("PTXA_PrintForm"));
        }

        [Fact]
        public void PrinterNotAttachedFailsTheJob()
        {
            Environment.SetEnvironmentVariable("PTXLIB_USB", null);

            ReturnData r = Print(Tag);

            Assert.Equal("-1", r.ErrorCode);
            Assert.Equal("USB에 연결된 PRINTRONIX T830 프린터를 찾을수 없습니다.", r.ErrorMsg);
        }

        [Theory]
        [InlineData(Tag + "9", "태그를 폐기하십시오.1")]
        [InlineData("E2801160600002095F3A8C1B1234567*", "태그를 폐기하십시오.2")]
        public void TagThatDoesNotReadBackFailsVerify(string rfidTagNo, string messageEnd)
        {
            ReturnData r = Print(rfidTagNo);

            Assert.Equal("-1", r.ErrorCode);
            Assert.EndsWith(messageEnd, r.ErrorMsg);
        }

        [Fact]
        public void NonNumericTemplateValueFailsBeforeTheLabelPrints()
        {
            // A value that cannot parse as a number must fail the job before any box or form
            // reaches the printer.
            WithTemplate("박스인쇄_두께=3", "박스인쇄_두께=abc", () =>
            {
                ReturnData r = Print(Tag);

                Assert.Equal("-1", r.ErrorCode);
                Assert.Empty(Sent("PTXA_DrawBox"));
                Assert.Empty(Sent("PTXA_PrintForm"));
            });
        }

        [Fact]
        public void ExtraLineIsLeftOutUnlessEnabled()
        {
            WithTemplate("공급자추가문구인쇄여부=1", "공급자추가문구인쇄여부=0", () =>
            {
                ReturnData r = Print(Tag);

                Assert.Equal("0", r.ErrorCode);
                // 13 is the six titles plus the seven values; the supplier line that makes 14 in
                // the full job is dropped.
                Assert.Equal(13, Sent("PTXA_PrintTextCH_POINT").Length);
                Assert.DoesNotContain(Sent("PTXA_PrintTextCH_POINT"), l => l.Contains("납품"));
            });
        }

        [Fact]
        public void PrinterThatNeverAnswersTimesOut()
        {
            // A FIFO with no reader: opening the printer blocks until the job is aborted.
            Process.Start("mkfifo", printer).WaitForExit();
            try
            {
                ReturnData r = Print(Tag);
                // A worker still unwinding from the abort would overwrite the result by now.
                System.Threading.Thread.Sleep(1000);

                Assert.Equal("-1", r.ErrorCode);
                Assert.Equal("시간오버로 인쇄가 종료되었습니다.", r.ErrorMsg);
                // After the timeout, the progress window must no longer be showing.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "PRINTRONIX_T800_PROG" && f.Visible);
            }
            finally { File.Delete(printer); }
        }

        [Fact]
        public void IniReadsTheKeyOfItsOwnSection()
        {
            string path = Path.GetFullPath("test.ini");
            // The key "k = 1 " trims to "1"; j sits under [b], so a lookup in [a] returns "", and
            // the missing section [c] also returns "".
            File.WriteAllText(path, "[a]\r\nk = 1 \r\n[b]\r\nj=2\r\n", Encoding.UTF8);
            INI ini = new INI(path);

            Assert.Equal("1", ini.GetIniValue("a", "k"));
            Assert.Equal("", ini.GetIniValue("a", "j"));
            Assert.Equal("", ini.GetIniValue("c", "k"));
        }

        [Fact]
        public void LocalLogAppendsATimedLineAfterASeparator()
        {
            string file = "C:/BRARIVO_Install/LOG/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            // Read back through Encoding.Default as localLog writes it.
            Func<string> prefix = () => Encoding.Default.GetString(Encoding.Default.GetBytes(DateTime.Now.ToString("[HH시mm분ss초] ")));
            string before = prefix();

            localLog.localLogWrite(true, "log test");

            string after = prefix();
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            Assert.Contains(lines.Last(), new[] { before + "log test", after + "log test" });
            // The separator of 100 dashes sits three lines above the new entry.
            Assert.Equal(new string('-', 100), lines[lines.Length - 4]);
        }

        [Fact]
        public void StartPrintsTheResultAndRejectsOtherArgumentCounts()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The assembly's entry point is Main, so this runs it as the program would and
                // returns its boxed exit code.
                Func<string[], object> main = args => typeof(print).Assembly.EntryPoint.Invoke(null, new object[] { args });

                // Seven Values plus Tag make the eight arguments Main requires.
                Assert.Equal(0, main(Values.Concat(new[] { Tag }).ToArray()));
                Assert.Equal(1, main(new[] { "a", "b", "c" }));
            }
            finally { Console.SetOut(console); }

            string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // On success ErrorMsg stays empty, so the output line is "0" followed by a space.
            Assert.Equal("0 ", lines[0]);
            Assert.StartsWith("usage: BRARIVO ", lines[1]);
            string[] log = File.ReadAllLines("C:/BRARIVO_Install/LOG/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", Encoding.Default);
            // The usage call writes no log, so the last two log lines still come from the
            // successful call: the request with its arguments joined by " | ", then the result.
            Assert.EndsWith(" | " + Tag, log[log.Length - 2]);
            Assert.EndsWith(" : 0 ", log[log.Length - 1]);
        }
    }
}
