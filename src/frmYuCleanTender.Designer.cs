namespace TenderApp.ClientForm
{
    partial class frmYuCleanTender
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
            this.dgvYuCleanTender = new System.Windows.Forms.DataGridView();
            this.pnlYuCleanTender = new System.Windows.Forms.Panel();
            this.dgvData = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvYuCleanTender)).BeginInit();
            this.pnlYuCleanTender.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvYuCleanTender
            // 
            this.dgvYuCleanTender.AllowUserToAddRows = false;
            this.dgvYuCleanTender.AllowUserToDeleteRows = false;
            this.dgvYuCleanTender.AllowUserToResizeColumns = false;
            this.dgvYuCleanTender.AllowUserToResizeRows = false;
            this.dgvYuCleanTender.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvYuCleanTender.BackgroundColor = System.Drawing.Color.White;
            this.dgvYuCleanTender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvYuCleanTender.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvYuCleanTender.Location = new System.Drawing.Point(1, 0);
            this.dgvYuCleanTender.Name = "dgvYuCleanTender";
            this.dgvYuCleanTender.RowHeadersVisible = false;
            this.dgvYuCleanTender.RowTemplate.Height = 23;
            this.dgvYuCleanTender.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvYuCleanTender.Size = new System.Drawing.Size(982, 285);
            this.dgvYuCleanTender.TabIndex = 0;
            this.dgvYuCleanTender.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvYuCleanTender_CellClick);
            // 
            // pnlYuCleanTender
            // 
            this.pnlYuCleanTender.Controls.Add(this.dgvData);
            this.pnlYuCleanTender.Location = new System.Drawing.Point(1, 291);
            this.pnlYuCleanTender.Name = "pnlYuCleanTender";
            this.pnlYuCleanTender.Size = new System.Drawing.Size(982, 472);
            this.pnlYuCleanTender.TabIndex = 1;
            // 
            // dgvData
            // 
            this.dgvData.BackgroundColor = System.Drawing.Color.White;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.Location = new System.Drawing.Point(4, 4);
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 23;
            this.dgvData.Size = new System.Drawing.Size(975, 466);
            this.dgvData.TabIndex = 0;
            // 
            // frmYuCleanTender
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(981, 761);
            this.Controls.Add(this.pnlYuCleanTender);
            this.Controls.Add(this.dgvYuCleanTender);
            this.Name = "frmYuCleanTender";
            this.Text = "预清标不符合配置项";
            this.Load += new System.EventHandler(this.frmYuCleanTender_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvYuCleanTender)).EndInit();
            this.pnlYuCleanTender.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvYuCleanTender;
        private System.Windows.Forms.Panel pnlYuCleanTender;
        private System.Windows.Forms.DataGridView dgvData;
    }
}
