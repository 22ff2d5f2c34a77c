/*
 * Picks a 32- or 64-bit build of an application, downloads it from an update server when needed,
 * and launches it. On load the form reads the OS bitness and starts a one-second countdown in
 * tmrStart; when the countdown ends it calls the run-button handler. That handler starts tmrMain,
 * which steps the progress bar and then calls AutoUpdate. AutoUpdate reads the latest version
 * number from an XML file on the server and deletes older numbered executables in the startup
 * folder. It then downloads the newest one if it is absent, starts it and closes the form.
 * Unchecking chkAuto stops the countdown and leaves the start to the button instead.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Africa_CosMosSEED
{
    using System.Xml;
    using System.Diagnostics;
    using System.Net;

    public partial class acsfMain : Form
    {
        acscMsgBox msgbox = new acscMsgBox();
        acscSystemInfo systeminfo = new acscSystemInfo();
        acscVersion version = new acscVersion();

        public static string psWinInfo = string.Empty;
        public static string psBit = string.Empty;
        /// <summary>
        /// Stays 64 unless the run handler finds the 32-bit option checked; it selects the local
        /// file name in AutoUpdate.
        /// </summary>
        public static int    piBitNum = 64;
        public static string psAutoVersion = "57";


        /// <summary>
        /// piIndex and piMax drive the progress bar, while piStartSec and piStartEnd count elapsed
        /// and total countdown ticks.
        /// </summary>
        public int piIndex = 0 ;
        public int piMax = 10;
        public int piStartSec = 0;
        public int piStartEnd = 3;



        public acsfMain()
        {
            InitializeComponent();
        }


        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while each tick runs and only restarted on the progress path,
            // so AutoUpdate runs once. From piIndex 0 and piMax 10, ticks show 0 through 10, and
            // the twelfth tick sees 11 and updates.
            tmrMain.Enabled = false;

            if(piIndex > piMax)
            {
                AutoUpdate();
                return;
            }

            pbMain.Value = piIndex;
            piIndex++;
            tmrMain.Enabled = true;
            
        }

        private void acsfMain_Load(object sender, EventArgs e)
        {
            this.Text = "CosMos 최신 업데이트 v." + psAutoVersion;

            // Defaults to 64-bit and falls back to 32-bit only when the reported bitness text
            // lacks "64".
            rdoBit64.Checked = true;

            version.GetVersion();
            systeminfo.GetSystemInfo(out psWinInfo, out psBit);
            this.lblMsg.Text = psWinInfo;
            
            if (psBit.IndexOf("64") < 0 )
            {
                rdoBit32.Checked = true;
                lblMsg.Text = "좀더 나은 성능을 위해 64비트 PC사용을 추천드립니다. (현재32비트)";
            }

            tmrStart.Enabled = true;
            
        }

        /// <summary>
        /// Also called with null arguments when the countdown ends. Stopping tmrStart here keeps
        /// the countdown from firing this handler a second time.
        /// </summary>
        private void btn실행하기_Click(object sender, EventArgs e)
        {
            piStartSec = 0;
            tmrStart.Enabled = false;

            string msg = "CosMos 32비트용을 실행합니다.(^^*)";
            if (rdoBit64.Checked)
            {
                msg = "CosMos 64비트용을 실행합니다.(^^*)";
            }

            if (rdoBit32.Checked)
            {
                piBitNum = 32;
            }

            
            lblVersion.Text = msg;

            // The bar's Maximum must equal piMax so values 0..piMax set by tmrMain stay in range.
            pbMain.Maximum = piMax;  

            tmrMain.Enabled = true;
            
        }

        /// <summary>
        /// Reads the whole document and returns the text after the last Version element. It returns
        /// an empty string if there is none, and network or parse errors reach AutoUpdate's catch.
        /// </summary>
        public string GetLastVersion()
        {
            string rtn = string.Empty;
            string weburl = string.Empty;

            if (rdoBit64.Checked)
            {
                weburl = Properties.Settings.Default.UpdateServer + "/xmlVersion.xml";
            }
            else
            {
                weburl = Properties.Settings.Default.UpdateServer + "/x86Version/xmlVersion.xml";
            }

            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(weburl))
            {
                while(reader.Read())
                {
                    if(reader.IsStartElement() && reader.Name == "Version")
                    {
                        reader.Read();
                        rtn = reader.ReadString().Trim();
                        
                    }
                }
            }

            return rtn;

        }

        private void AutoUpdate()
        {

            try
            {


                string addBit = piBitNum.ToString();
                
                string lastversion = this.GetLastVersion();

                lblMsg.Text = "최신 CosMos 버전 : " + lastversion + " (" + addBit + "비트)";

                lblMsg.ForeColor = System.Drawing.Color.Black;

                string folder = System.Windows.Forms.Application.StartupPath;
                // Throws on an empty or non-numeric version, which lands in the outer catch and
                // aborts the update.
                int versionNum = int.Parse(lastversion);


                try
                {
                    // For version 57 this removes files numbered 0 through 56 for the chosen
                    // bitness. Errors are swallowed by the inner catch, so a locked old file does
                    // not stop the update.
                    for (int i = 0; i < versionNum; i++)
                    {
                        string filename = System.IO.Path.Combine(folder, "CosMos" + addBit + "Bit_" + i.ToString() + ".exe");

                        if (System.IO.File.Exists(filename))
                        {
                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
                            fileInfo.Delete();
                        }

                    }
                }
                catch(Exception ex)
                {
                    Console.Write(ex.ToString());
                }
                
                
                string lastFilename = System.IO.Path.Combine(folder, "CosMos" + addBit + "Bit_" + lastversion + ".exe");

                // The server file has a fixed name but is saved under a version-stamped name,
                // which lets later runs skip the download.
                if (!System.IO.File.Exists(lastFilename))
                {

                    lblMsg.Text = "최신 CosMos " + lastversion + "(" + addBit + "비트) 버전을 다운로드 중입니다.(^^*)";
                    lblMsg.ForeColor = System.Drawing.Color.Black;

                    string fileurl = string.Empty;

                    if (rdoBit64.Checked)
                    {
                        fileurl = Properties.Settings.Default.UpdateServer + "/CosMosOne_SEED.exe";

                    }
                    else
                    {
                        fileurl = Properties.Settings.Default.UpdateServer + "/x86Version/CosMosOne_SEED.exe";
                    }


                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadFile(fileurl, lastFilename);
                    }
                }


                lblMsg.Text = "최신 CosMos " + lastversion + "(" + addBit + "비트) 버전을 실행하는 중입니다.";
                lblMsg.ForeColor = System.Drawing.Color.Black;

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo(lastFilename);
                // Starts the file through the shell rather than creating the process directly.
                Info.UseShellExecute = true;
                Info.Verb = "open";

                p.StartInfo = Info;
                p.Start();


                // Closing the main form ends this program once the downloaded executable is
                // started.
                this.Close();
                
            }
            catch (Exception ex)
            {
                this.msgbox.Error("다운로드 중에 오류가 발생하였습니다.", "다운로드 오류", ex);
                
                this.Dispose();

                this.Close();
                   
            }
        }

        private void tmrStart_Tick(object sender, EventArgs e)
        {
            tmrStart.Enabled = false;
            // With piStartEnd 3 and a 1000 ms interval, the label shows 3, 2 and 1. The fourth
            // tick starts the run, so the run begins about four seconds after load.
            int sec = piStartEnd - piStartSec;

            if (sec > 0)
            {
                lblMsg.Text = sec.ToString() + "초 후에 자동으로 시작됩니다.(^^*)";
            }
            else
            {
                lblMsg.Text = "구매대행 상품등록 솔루션 코스모스를 실행합니다.";

                this.btn실행하기_Click(null, null);
                
                return;
            }

            piStartSec++;
            tmrStart.Enabled = true;
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking is handled; checking the box again does not restart the countdown.
            if (chkAuto.Checked == false)
            {
                
                tmrStart.Enabled = false;
                piStartSec = 0;
                this.lblMsg.Text = "실행하기 버튼을 클릭해 주세요.";
                this.btn실행하기.Visible = true;
            } 
            
        }
    }
}
