/*
 * Shows a small fixed message box; when given a method, runs it on Shown and then closes the box,
 * even if the method throws.
 */
using System;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 等待提示框；带方法的构造在显示后执行该方法，执行完关闭
    /// </summary>
    public class frmWaitingBox : Form
    {
        private Label lblMessage;
        private EventHandler _method;

        public frmWaitingBox()
        {
            InitializeComponent();
        }

        public frmWaitingBox(EventHandler method, int maxWaitTime, string waitMessage, bool cancelEnable, bool timerVisible)
            : this()
        {
            _method = method;
            lblMessage.Text = waitMessage;
            // Only this constructor hooks Shown, so a box from the parameterless constructor just
            // shows its message.
            this.Shown += new EventHandler(frmWaitingBox_Shown);
        }

        private void frmWaitingBox_Shown(object sender, EventArgs e)
        {
            // Lets the label paint before the method blocks the UI thread.
            Application.DoEvents();
            try
            {
                _method(this, EventArgs.Empty);
            }
            finally
            {
                this.Close();
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "请稍后……";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmWaitingBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmWaitingBox";
            this.Text = "提示";
            this.ResumeLayout(false);
        }
    }
}
