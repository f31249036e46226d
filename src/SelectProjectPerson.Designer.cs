namespace TenderApp.ClientForm
{
    partial class SelectProjectPerson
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
            this.dgvSelectPeople = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.postname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.funcname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AptitudeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Aptitudedes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cardid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.professionalname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.insuranceno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPeople)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSelectPeople
            // 
            this.dgvSelectPeople.AllowUserToAddRows = false;
            this.dgvSelectPeople.AllowUserToDeleteRows = false;
            this.dgvSelectPeople.AllowUserToResizeColumns = false;
            this.dgvSelectPeople.AllowUserToResizeRows = false;
            this.dgvSelectPeople.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelectPeople.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectPeople.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.check,
            this.id,
            this.postname,
            this.name,
            this.funcname,
            this.AptitudeName,
            this.Aptitudedes,
            this.cardid,
            this.professionalname,
            this.insuranceno});
            this.dgvSelectPeople.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectPeople.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSelectPeople.Location = new System.Drawing.Point(0, 40);
            this.dgvSelectPeople.Name = "dgvSelectPeople";
            this.dgvSelectPeople.RowHeadersVisible = false;
            this.dgvSelectPeople.RowTemplate.Height = 23;
            this.dgvSelectPeople.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelectPeople.Size = new System.Drawing.Size(627, 306);
            this.dgvSelectPeople.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(627, 40);
            this.panel1.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(282, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "添 加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(188, 8);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "查 询";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(56, 9);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(112, 21);
            this.txtName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "姓名";
            // 
            // check
            // 
            this.check.HeaderText = "选择";
            this.check.Name = "check";
            this.check.Width = 50;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "序号";
            this.id.Name = "id";
            this.id.Visible = false;
            // 
            // postname
            // 
            this.postname.DataPropertyName = "postname";
            this.postname.HeaderText = "职务";
            this.postname.Name = "postname";
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.HeaderText = "姓名";
            this.name.Name = "name";
            // 
            // funcname
            // 
            this.funcname.DataPropertyName = "funcname";
            this.funcname.HeaderText = "职称";
            this.funcname.Name = "funcname";
            // 
            // AptitudeName
            // 
            this.AptitudeName.DataPropertyName = "AptitudeName";
            this.AptitudeName.HeaderText = "证书名称";
            this.AptitudeName.Name = "AptitudeName";
            // 
            // Aptitudedes
            // 
            this.Aptitudedes.DataPropertyName = "Aptitudedes";
            this.Aptitudedes.HeaderText = "级别";
            this.Aptitudedes.Name = "Aptitudedes";
            // 
            // cardid
            // 
            this.cardid.DataPropertyName = "cardid";
            this.cardid.HeaderText = "证号";
            this.cardid.Name = "cardid";
            // 
            // professionalname
            // 
            this.professionalname.DataPropertyName = "professionalname";
            this.professionalname.HeaderText = "专业";
            this.professionalname.Name = "professionalname";
            // 
            // insuranceno
            // 
            this.insuranceno.DataPropertyName = "insuranceno";
            this.insuranceno.HeaderText = "社会保险";
            this.insuranceno.Name = "insuranceno";
            // 
            // SelectProjectPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 346);
            this.Controls.Add(this.dgvSelectPeople);
            this.Controls.Add(this.panel1);
            this.Name = "SelectProjectPerson";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择人员";
            this.Load += new System.EventHandler(this.SelectProjectPerson_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPeople)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridView dgvSelectPeople;
        private System.Windows.Forms.DataGridViewCheckBoxColumn check;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn postname;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn funcname;
        private System.Windows.Forms.DataGridViewTextBoxColumn AptitudeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Aptitudedes;
        private System.Windows.Forms.DataGridViewTextBoxColumn cardid;
        private System.Windows.Forms.DataGridViewTextBoxColumn professionalname;
        private System.Windows.Forms.DataGridViewTextBoxColumn insuranceno;
    }
}
