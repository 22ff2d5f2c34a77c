namespace Africa_CosMosSEED
{
    partial class acsfMain
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(acsfMain));
            this.pbMain = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoBit64 = new System.Windows.Forms.RadioButton();
            this.rdoBit32 = new System.Windows.Forms.RadioButton();
            this.btn실행하기 = new System.Windows.Forms.Button();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbMain
            // 
            this.pbMain.Location = new System.Drawing.Point(14, 111);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(422, 23);
            this.pbMain.TabIndex = 4;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 43);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(125, 12);
            this.lblMsg.TabIndex = 3;
            this.lblMsg.Text = "잠시만 기다려 주세요.";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 19);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(221, 12);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "실행하실 CosMos버전을 선택해주세요.";
            // 
            // tmrMain
            // 
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoBit64);
            this.groupBox1.Controls.Add(this.rdoBit32);
            this.groupBox1.Location = new System.Drawing.Point(14, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 40);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // rdoBit64
            // 
            this.rdoBit64.AutoSize = true;
            this.rdoBit64.Location = new System.Drawing.Point(226, 17);
            this.rdoBit64.Name = "rdoBit64";
            this.rdoBit64.Size = new System.Drawing.Size(71, 16);
            this.rdoBit64.TabIndex = 1;
            this.rdoBit64.Text = "64비트용";
            this.rdoBit64.UseVisualStyleBackColor = true;
            // 
            // rdoBit32
            // 
            this.rdoBit32.AutoSize = true;
            this.rdoBit32.Checked = true;
            this.rdoBit32.Location = new System.Drawing.Point(104, 18);
            this.rdoBit32.Name = "rdoBit32";
            this.rdoBit32.Size = new System.Drawing.Size(71, 16);
            this.rdoBit32.TabIndex = 0;
            this.rdoBit32.TabStop = true;
            this.rdoBit32.Text = "32비트용";
            this.rdoBit32.UseVisualStyleBackColor = true;
            // 
            // btn실행하기
            // 
            this.btn실행하기.BackColor = System.Drawing.Color.LightGreen;
            this.btn실행하기.Location = new System.Drawing.Point(364, 34);
            this.btn실행하기.Name = "btn실행하기";
            this.btn실행하기.Size = new System.Drawing.Size(75, 23);
            this.btn실행하기.TabIndex = 6;
            this.btn실행하기.Text = "실행하기";
            this.btn실행하기.UseVisualStyleBackColor = false;
            this.btn실행하기.Visible = false;
            this.btn실행하기.Click += new System.EventHandler(this.btn실행하기_Click);
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Checked = true;
            this.chkAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAuto.Location = new System.Drawing.Point(364, 12);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(72, 16);
            this.chkAuto.TabIndex = 7;
            this.chkAuto.Text = "자동실행";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            // 
            // tmrStart
            // 
            this.tmrStart.Interval = 1000;
            this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(84, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(259, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "국내 1위 상품등록 솔루션 quavolio 코스모스";
            // 
            // acsfMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 170);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkAuto);
            this.Controls.Add(this.btn실행하기);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pbMain);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblVersion);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "acsfMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CosMos 최신 업데이트 v.57";
            this.Load += new System.EventHandler(this.acsfMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pbMain;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoBit64;
        private System.Windows.Forms.RadioButton rdoBit32;
        private System.Windows.Forms.Button btn실행하기;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.Timer tmrStart;
        private System.Windows.Forms.Label label1;
    }
}
