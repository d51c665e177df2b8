namespace Excelエビデンスくん
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnRecord = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnHtml = new System.Windows.Forms.Button();
            this.DgvList = new System.Windows.Forms.DataGridView();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScreen = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMemo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClickPositionX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClickPositionY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClickType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timerRecord = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.btnRecord);
            this.panelTop.Controls.Add(this.btnExcel);
            this.panelTop.Controls.Add(this.btnHtml);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(800, 40);
            this.panelTop.TabIndex = 0;
            // 
            // btnRecord
            // 
            this.btnRecord.Location = new System.Drawing.Point(8, 8);
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(100, 25);
            this.btnRecord.TabIndex = 0;
            this.btnRecord.Text = "記録開始";
            this.btnRecord.UseVisualStyleBackColor = true;
            this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(116, 8);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(100, 25);
            this.btnExcel.TabIndex = 1;
            this.btnExcel.Text = "Excel出力";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnHtml
            // 
            this.btnHtml.Location = new System.Drawing.Point(224, 8);
            this.btnHtml.Name = "btnHtml";
            this.btnHtml.Size = new System.Drawing.Size(100, 25);
            this.btnHtml.TabIndex = 2;
            this.btnHtml.Text = "HTML出力";
            this.btnHtml.UseVisualStyleBackColor = true;
            this.btnHtml.Click += new System.EventHandler(this.btnHtml_Click);
            // 
            // DgvList
            // 
            this.DgvList.AllowUserToAddRows = false;
            this.DgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNo,
            this.colScreen,
            this.colMemo,
            this.colClickPositionX,
            this.colClickPositionY,
            this.colClickType,
            this.colExePath});
            this.DgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvList.Location = new System.Drawing.Point(0, 40);
            this.DgvList.Name = "DgvList";
            this.DgvList.RowTemplate.Height = 130;
            this.DgvList.Size = new System.Drawing.Size(800, 410);
            this.DgvList.TabIndex = 1;
            // 
            // colNo
            // 
            this.colNo.HeaderText = "No";
            this.colNo.Name = "colNo";
            this.colNo.ReadOnly = true;
            this.colNo.Width = 40;
            // 
            // colScreen
            // 
            this.colScreen.HeaderText = "画面";
            this.colScreen.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colScreen.Name = "colScreen";
            this.colScreen.ReadOnly = true;
            this.colScreen.Width = 170;
            // 
            // colMemo
            // 
            this.colMemo.HeaderText = "メモ";
            this.colMemo.Name = "colMemo";
            this.colMemo.Width = 200;
            // 
            // colClickPositionX
            // 
            this.colClickPositionX.HeaderText = "クリック位置X";
            this.colClickPositionX.Name = "colClickPositionX";
            this.colClickPositionX.ReadOnly = true;
            this.colClickPositionX.Width = 90;
            // 
            // colClickPositionY
            // 
            this.colClickPositionY.HeaderText = "クリック位置Y";
            this.colClickPositionY.Name = "colClickPositionY";
            this.colClickPositionY.ReadOnly = true;
            this.colClickPositionY.Width = 90;
            // 
            // colClickType
            // 
            this.colClickType.HeaderText = "操作区分";
            this.colClickType.Name = "colClickType";
            this.colClickType.ReadOnly = true;
            this.colClickType.Width = 110;
            // 
            // colExePath
            // 
            this.colExePath.HeaderText = "EXEパス";
            this.colExePath.Name = "colExePath";
            this.colExePath.ReadOnly = true;
            this.colExePath.Width = 200;
            // 
            // timerRecord
            // 
            this.timerRecord.Interval = 50;
            this.timerRecord.Tick += new System.EventHandler(this.timerRecord_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.DgvList);
            this.Controls.Add(this.panelTop);
            this.Name = "FormMain";
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button btnRecord;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnHtml;
        public System.Windows.Forms.DataGridView DgvList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNo;
        private System.Windows.Forms.DataGridViewImageColumn colScreen;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMemo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClickPositionX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClickPositionY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClickType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExePath;
        private System.Windows.Forms.Timer timerRecord;
    }
}
