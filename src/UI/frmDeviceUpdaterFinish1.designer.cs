using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using DeviceUpdater.Properties;

namespace DeviceUpdater.UI {
    partial class frmDeviceUpdaterFinish1 {
        private IContainer components;
        private Label labelBansheeFirmwareUpdater;
        private Label labelInstruction1;
        private Button Button1;
        private Button ButtonClose;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDeviceUpdaterFinish1));
            this.labelBansheeFirmwareUpdater = new Label();
            this.labelInstruction1 = new Label();
            this.Button1 = new Button();
            this.ButtonClose = new Button();
            this.SuspendLayout();
            // 
            // labelBansheeFirmwareUpdater
            // 
            this.labelBansheeFirmwareUpdater.AccessibleDescription = null;
            this.labelBansheeFirmwareUpdater.AccessibleName = null;
            resources.ApplyResources(this.labelBansheeFirmwareUpdater, "labelBansheeFirmwareUpdater");
            this.labelBansheeFirmwareUpdater.BackColor = Color.Transparent;
            this.labelBansheeFirmwareUpdater.ForeColor = Color.FromArgb(32, 162, 237);
            this.labelBansheeFirmwareUpdater.Name = "labelBansheeFirmwareUpdater";
            this.labelBansheeFirmwareUpdater.MouseMove += new MouseEventHandler(this.labelBansheeFirmwareUpdater_MouseMove);
            this.labelBansheeFirmwareUpdater.MouseDown += new MouseEventHandler(this.labelBansheeFirmwareUpdater_MouseDown);
            // 
            // labelInstruction1
            // 
            this.labelInstruction1.AccessibleDescription = null;
            this.labelInstruction1.AccessibleName = null;
            resources.ApplyResources(this.labelInstruction1, "labelInstruction1");
            this.labelInstruction1.BackColor = Color.Transparent;
            this.labelInstruction1.ForeColor = Color.Gainsboro;
            this.labelInstruction1.Name = "labelInstruction1";
            this.labelInstruction1.MouseMove += new MouseEventHandler(this.labelInstruction1_MouseMove);
            this.labelInstruction1.MouseDown += new MouseEventHandler(this.labelInstruction1_MouseDown);
            // 
            // Button1
            // 
            this.Button1.AccessibleDescription = null;
            this.Button1.AccessibleName = null;
            resources.ApplyResources(this.Button1, "Button1");
            this.Button1.BackColor = Color.Black;
            this.Button1.BackgroundImage = Resources.button;
            this.Button1.Cursor = Cursors.Hand;
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.Button1.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.Button1.ForeColor = Color.White;
            this.Button1.Name = "Button1";
            this.Button1.UseVisualStyleBackColor = false;
            this.Button1.Click += new EventHandler(this.Button1_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.AccessibleDescription = null;
            this.ButtonClose.AccessibleName = null;
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.BackgroundImage = Resources.Close;
            this.ButtonClose.Cursor = Cursors.Hand;
            this.ButtonClose.FlatAppearance.BorderSize = 0;
            this.ButtonClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ButtonClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ButtonClose.Font = null;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Click += new EventHandler(this.ButtonClose_Click);
            // 
            // frmDeviceUpdaterFinish1
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.background;
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.labelBansheeFirmwareUpdater);
            this.Controls.Add(this.labelInstruction1);
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmDeviceUpdaterFinish1";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.frmDeviceUpdaterFinish1_Load);
            this.MouseDown += new MouseEventHandler(this.frmDeviceUpdaterFinish1_MouseDown);
            this.MouseMove += new MouseEventHandler(this.frmDeviceUpdaterFinish1_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
