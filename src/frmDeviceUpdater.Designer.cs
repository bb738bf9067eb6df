namespace DeviceUpdater
{
    partial class frmDeviceUpdater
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
            this.ButtonUpdate = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelBansheeFirmwareUpdater = new System.Windows.Forms.Label();
            this.progressBar = new SmoothProgressBar.SmoothProgressBar();
            this.SuspendLayout();
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.Black;
            this.ButtonUpdate.BackgroundImage = global::DeviceUpdater.Properties.Resources.button;
            resources.ApplyResources(this.ButtonUpdate, "ButtonUpdate");
            this.ButtonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonUpdate.FlatAppearance.BorderSize = 0;
            this.ButtonUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.UseVisualStyleBackColor = false;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackgroundImage = global::DeviceUpdater.Properties.Resources.Close;
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonClose.FlatAppearance.BorderSize = 0;
            this.ButtonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.ForeColor = System.Drawing.Color.Lime;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseMove);
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseDown);
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = System.Drawing.Color.Gainsboro;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseMove);
            this.labelStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseDown);
            // 
            // labelBansheeFirmwareUpdater
            // 
            resources.ApplyResources(this.labelBansheeFirmwareUpdater, "labelBansheeFirmwareUpdater");
            this.labelBansheeFirmwareUpdater.BackColor = System.Drawing.Color.Transparent;
            this.labelBansheeFirmwareUpdater.ForeColor = System.Drawing.Color.FromArgb(32, 162, 237);
            this.labelBansheeFirmwareUpdater.Name = "labelBansheeFirmwareUpdater";
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.DimGray;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(32, 162, 237);
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // frmDeviceUpdater
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::DeviceUpdater.Properties.Resources.background;
            this.Controls.Add(this.labelBansheeFirmwareUpdater);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.ButtonUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDeviceUpdater";
            this.TransparencyKey = System.Drawing.Color.DeepPink;
            this.Load += new System.EventHandler(this.frmDeviceUpdater_Load);
            this.Shown += new System.EventHandler(this.frmDeviceUpdater_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDeviceUpdater_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ButtonUpdate;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelBansheeFirmwareUpdater;
        private SmoothProgressBar.SmoothProgressBar progressBar;
    }
}
