namespace GALRIRO
{
    partial class FormGALRIRO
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGALRIRO));
            this.lbHeader = new System.Windows.Forms.Label();
            this.btnNewExcel = new System.Windows.Forms.Button();
            this.btnTransFromExcel = new System.Windows.Forms.Button();
            this.btnExcelFromTrans = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.tbVersion = new System.Windows.Forms.TextBox();
            this.lbHeaderApp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbHeader
            // 
            this.lbHeader.AutoSize = true;
            this.lbHeader.BackColor = System.Drawing.Color.Transparent;
            this.lbHeader.Font = new System.Drawing.Font("Arial Black", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHeader.Location = new System.Drawing.Point(9, 31);
            this.lbHeader.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(364, 54);
            this.lbHeader.TabIndex = 0;
            this.lbHeader.Text = "GALRIRO Leveranser";
            // 
            // btnNewExcel
            // 
            this.btnNewExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNewExcel.Font = new System.Drawing.Font("Arial", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewExcel.Location = new System.Drawing.Point(12, 128);
            this.btnNewExcel.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewExcel.Name = "btnNewExcel";
            this.btnNewExcel.Size = new System.Drawing.Size(276, 70);
            this.btnNewExcel.TabIndex = 1;
            this.btnNewExcel.Text = "Skapa ny Excelmall";
            this.btnNewExcel.UseVisualStyleBackColor = true;
            this.btnNewExcel.Click += new System.EventHandler(this.BtnNewExcel_Click);
            // 
            // btnTransFromExcel
            // 
            this.btnTransFromExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnTransFromExcel.Font = new System.Drawing.Font("Arial", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransFromExcel.Location = new System.Drawing.Point(12, 306);
            this.btnTransFromExcel.Margin = new System.Windows.Forms.Padding(2);
            this.btnTransFromExcel.Name = "btnTransFromExcel";
            this.btnTransFromExcel.Size = new System.Drawing.Size(276, 70);
            this.btnTransFromExcel.TabIndex = 2;
            this.btnTransFromExcel.Text = "Skapa transfil från Excel";
            this.btnTransFromExcel.UseVisualStyleBackColor = true;
            this.btnTransFromExcel.Click += new System.EventHandler(this.BtnTransFromExcel_Click);
            // 
            // btnExcelFromTrans
            // 
            this.btnExcelFromTrans.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExcelFromTrans.Font = new System.Drawing.Font("Arial", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExcelFromTrans.Location = new System.Drawing.Point(12, 215);
            this.btnExcelFromTrans.Margin = new System.Windows.Forms.Padding(2);
            this.btnExcelFromTrans.Name = "btnExcelFromTrans";
            this.btnExcelFromTrans.Size = new System.Drawing.Size(276, 70);
            this.btnExcelFromTrans.TabIndex = 3;
            this.btnExcelFromTrans.Text = "Skapa Excel från transfil";
            this.btnExcelFromTrans.UseVisualStyleBackColor = true;
            this.btnExcelFromTrans.Click += new System.EventHandler(this.BtnExcelFromTrans_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuit.Font = new System.Drawing.Font("Arial", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQuit.Location = new System.Drawing.Point(12, 397);
            this.btnQuit.Margin = new System.Windows.Forms.Padding(2);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(276, 70);
            this.btnQuit.TabIndex = 4;
            this.btnQuit.Text = "Avsluta";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.BtnQuit_Click);
            // 
            // tbVersion
            // 
            this.tbVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVersion.Location = new System.Drawing.Point(35, 479);
            this.tbVersion.Margin = new System.Windows.Forms.Padding(2);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(225, 13);
            this.tbVersion.TabIndex = 5;
            // 
            // lbHeaderApp
            // 
            this.lbHeaderApp.AutoSize = true;
            this.lbHeaderApp.BackColor = System.Drawing.Color.Transparent;
            this.lbHeaderApp.Font = new System.Drawing.Font("Arial Black", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHeaderApp.Location = new System.Drawing.Point(363, 31);
            this.lbHeaderApp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbHeaderApp.Name = "lbHeaderApp";
            this.lbHeaderApp.Size = new System.Drawing.Size(182, 54);
            this.lbHeaderApp.TabIndex = 6;
            this.lbHeaderApp.Text = "till BRA";
            this.lbHeaderApp.Click += new System.EventHandler(this.lbHeaderApp_Click);
            // 
            // FormGALRIRO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(730, 503);
            this.Controls.Add(this.lbHeaderApp);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnExcelFromTrans);
            this.Controls.Add(this.btnTransFromExcel);
            this.Controls.Add(this.btnNewExcel);
            this.Controls.Add(this.lbHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormGALRIRO";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GALRIRO Leveranser";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormGALRIRO_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbHeader;
        private System.Windows.Forms.Button btnNewExcel;
        private System.Windows.Forms.Button btnTransFromExcel;
        private System.Windows.Forms.Button btnExcelFromTrans;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.TextBox tbVersion;
        private System.Windows.Forms.Label lbHeaderApp;
    }
}
