namespace UnInstallfendania
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.cbkr = new System.Windows.Forms.CheckBox();
            this.cb1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(22, 31);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(308, 48);
            this.button1.TabIndex = 0;
            this.button1.Text = "사삭오토플롯 완전게거";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbkr
            // 
            this.cbkr.AutoSize = true;
            this.cbkr.Location = new System.Drawing.Point(22, 9);
            this.cbkr.Name = "cbkr";
            this.cbkr.Size = new System.Drawing.Size(34, 16);
            this.cbkr.TabIndex = 5;
            this.cbkr.Text = "kr";
            this.cbkr.UseVisualStyleBackColor = true;
            // 
            // cb1
            // 
            this.cb1.AutoSize = true;
            this.cb1.Location = new System.Drawing.Point(165, 9);
            this.cb1.Name = "cb1";
            this.cb1.Size = new System.Drawing.Size(48, 16);
            this.cb1.TabIndex = 6;
            this.cb1.Text = "설치";
            this.cb1.UseVisualStyleBackColor = true;
            this.cb1.Visible = false;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 111);
            this.Controls.Add(this.cb1);
            this.Controls.Add(this.cbkr);
            this.Controls.Add(this.button1);
            this.Name = "FormMain";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cbkr;
        private System.Windows.Forms.CheckBox cb1;
    }
}
