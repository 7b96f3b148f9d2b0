#pragma warning disable 1591

namespace fendania
{
	partial class FormSelExport_print
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comStyle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comPaperSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ComboBox comPrint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnRefreshPaper;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.CheckBox cZoom;
        private System.Windows.Forms.TextBox comPaperSizeOri;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cMargin;
    


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
            
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fendania.FormSelExport_print));
            this.comStyle = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comPaperSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.comPrint = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRefreshPaper = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cMargin = new System.Windows.Forms.ComboBox();
            this.cZoom = new System.Windows.Forms.CheckBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.comPaperSizeOri = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comStyle
            // 
            this.comStyle.FormattingEnabled = true;
            this.comStyle.Location = new System.Drawing.Point(149, 154);
            this.comStyle.Name = "comStyle";
            this.comStyle.Size = new System.Drawing.Size(258, 20);
            this.comStyle.TabIndex = 50;
            this.comStyle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comStyle_MouseClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 12);
            this.label3.TabIndex = 51;
            this.label3.Text = "플롯 스타일";
            // 
            // comPaperSize
            // 
            this.comPaperSize.FormattingEnabled = true;
            this.comPaperSize.Location = new System.Drawing.Point(149, 88);
            this.comPaperSize.Name = "comPaperSize";
            this.comPaperSize.Size = new System.Drawing.Size(258, 20);
            this.comPaperSize.TabIndex = 48;
            this.comPaperSize.SelectedIndexChanged += new System.EventHandler(this.comPaperSize_SelectedIndexChanged);
            this.comPaperSize.Click += new System.EventHandler(this.comPaperSize_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 49;
            this.label2.Text = "용지크기";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(399, 356);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 47;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(301, 356);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 46;
            this.btnOk.Text = "확인";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // comPrint
            // 
            this.comPrint.FormattingEnabled = true;
            this.comPrint.Location = new System.Drawing.Point(149, 22);
            this.comPrint.Name = "comPrint";
            this.comPrint.Size = new System.Drawing.Size(258, 20);
            this.comPrint.TabIndex = 44;
            this.comPrint.SelectedIndexChanged += new System.EventHandler(this.comPrint_SelectedIndexChanged);
            this.comPrint.MouseEnter += new System.EventHandler(this.comPrint_MouseEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 45;
            this.label1.Text = "프린터/플로터";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(203, 356);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 65;
            this.button1.Text = "도움말";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(413, 20);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 74;
            this.btnRefresh.Text = "새로고침";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRefreshPaper
            // 
            this.btnRefreshPaper.Location = new System.Drawing.Point(413, 87);
            this.btnRefreshPaper.Name = "btnRefreshPaper";
            this.btnRefreshPaper.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshPaper.TabIndex = 75;
            this.btnRefreshPaper.Text = "새로고침";
            this.btnRefreshPaper.UseVisualStyleBackColor = true;
            this.btnRefreshPaper.Visible = false;
            this.btnRefreshPaper.Click += new System.EventHandler(this.btnRefreshPaper_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.cZoom);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.btnRefreshPaper);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.comPrint);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comPaperSize);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.comStyle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(493, 350);
            this.panel1.TabIndex = 76;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cMargin);
            this.groupBox2.Location = new System.Drawing.Point(149, 195);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(94, 49);
            this.groupBox2.TabIndex = 117;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "여백마진율";
            // 
            // cMargin
            // 
            this.cMargin.FormattingEnabled = true;
            this.cMargin.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cMargin.Location = new System.Drawing.Point(3, 20);
            this.cMargin.Name = "cMargin";
            this.cMargin.Size = new System.Drawing.Size(74, 20);
            this.cMargin.TabIndex = 0;
            this.cMargin.Text = "0";
            // 
            // cZoom
            // 
            this.cZoom.AutoSize = true;
            this.cZoom.Location = new System.Drawing.Point(279, 195);
            this.cZoom.Name = "cZoom";
            this.cZoom.Size = new System.Drawing.Size(84, 16);
            this.cZoom.TabIndex = 115;
            this.cZoom.Text = "용지에맞춤";
            this.cZoom.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTextBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.richTextBox1.Location = new System.Drawing.Point(0, 248);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(493, 102);
            this.richTextBox1.TabIndex = 114;
            this.richTextBox1.Text = "23ㄱ34534]";
            // 
            // comPaperSizeOri
            // 
            this.comPaperSizeOri.Location = new System.Drawing.Point(13, 358);
            this.comPaperSizeOri.Name = "comPaperSizeOri";
            this.comPaperSizeOri.Size = new System.Drawing.Size(116, 21);
            this.comPaperSizeOri.TabIndex = 116;
            this.comPaperSizeOri.Text = "1";
            // 
            // FormSelExport_print
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 384);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.comPaperSizeOri);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSelExport_print";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "오토플롯 프린트";
            this.Load += new System.EventHandler(this.FormSelExport_print_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelExport_print_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
#pragma warning restore 1591
