namespace DeviceUpdater
{
    partial class frmDeviceUpdaterStep1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeviceUpdaterStep1));
            this.Button1 = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.labelInstruction5 = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2_front = new System.Windows.Forms.Label();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2_end = new System.Windows.Forms.Label();
            this.labelBansheeFirmwareUpdater = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Button1
            // 
            this.Button1.BackColor = System.Drawing.Color.Black;
            this.Button1.BackgroundImage = global::DeviceUpdater.Properties.Resources.button;
            resources.ApplyResources(this.Button1, "Button1");
            this.Button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button1.ForeColor = System.Drawing.Color.White;
            this.Button1.Name = "Button1";
            this.Button1.UseVisualStyleBackColor = false;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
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
            // labelInstruction5
            // 
            this.labelInstruction5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelInstruction5, "labelInstruction5");
            this.labelInstruction5.ForeColor = System.Drawing.Color.Gainsboro;
            this.labelInstruction5.Name = "labelInstruction5";
            this.labelInstruction5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelInstruction5_MouseMove);
            this.labelInstruction5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelInstruction5_MouseDown);
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.ForeColor = System.Drawing.Color.Lime;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelHeader_MouseMove);
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelHeader_MouseDown);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Gainsboro;
            this.label1.Name = "label1";
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            // 
            // label2_front
            // 
            this.label2_front.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2_front, "label2_front");
            this.label2_front.ForeColor = System.Drawing.Color.Gainsboro;
            this.label2_front.Name = "label2_front";
            this.label2_front.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label2_MouseMove);
            this.label2_front.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label2_MouseDown);
            // 
            // panelStep2
            // 
            this.panelStep2.BackgroundImage = global::DeviceUpdater.Properties.Resources.usb1;
            resources.ApplyResources(this.panelStep2, "panelStep2");
            this.panelStep2.Name = "panelStep2";
            this.panelStep2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelStep2_MouseMove);
            this.panelStep2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelStep2_MouseDown);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::DeviceUpdater.Properties.Resources.banshee;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label2_end
            // 
            this.label2_end.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2_end, "label2_end");
            this.label2_end.ForeColor = System.Drawing.Color.Gainsboro;
            this.label2_end.Name = "label2_end";
            // 
            // labelBansheeFirmwareUpdater
            // 
            resources.ApplyResources(this.labelBansheeFirmwareUpdater, "labelBansheeFirmwareUpdater");
            this.labelBansheeFirmwareUpdater.BackColor = System.Drawing.Color.Transparent;
            this.labelBansheeFirmwareUpdater.ForeColor = System.Drawing.Color.FromArgb(32, 162, 237);
            this.labelBansheeFirmwareUpdater.Name = "labelBansheeFirmwareUpdater";
            // 
            // frmDeviceUpdaterStep1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::DeviceUpdater.Properties.Resources.background1;
            this.Controls.Add(this.labelBansheeFirmwareUpdater);
            this.Controls.Add(this.label2_end);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2_front);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.panelStep2);
            this.Controls.Add(this.labelInstruction5);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.Button1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDeviceUpdaterStep1";
            this.TransparencyKey = System.Drawing.Color.DeepPink;
            this.Load += new System.EventHandler(this.frmDeviceUpdaterStep1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmStep1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmStep1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmStep1_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Label labelInstruction5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2_front;
        public System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2_end;
        private System.Windows.Forms.Label labelBansheeFirmwareUpdater;
    }
}
