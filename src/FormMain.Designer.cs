namespace Dispensaries
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.mUrlLabel = new System.Windows.Forms.Label();
            this.mUrlTextBox = new System.Windows.Forms.TextBox();
            this.mStartButton = new System.Windows.Forms.Button();
            this.mStopButton = new System.Windows.Forms.Button();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mLocationsGroupBox = new System.Windows.Forms.GroupBox();
            this.mLoadLocationsButton = new System.Windows.Forms.Button();
            this.mLocationsListBox = new System.Windows.Forms.ListBox();
            this.mBulkStartButton = new System.Windows.Forms.Button();
            this.mViewModeGroupBox = new System.Windows.Forms.GroupBox();
            this.mNewOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.mTodayRadioButton = new System.Windows.Forms.RadioButton();
            this.mAllTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.mExportButton = new System.Windows.Forms.Button();
            this.mClearHistoryButton = new System.Windows.Forms.Button();
            this.mDispensariesGridView = new System.Windows.Forms.DataGridView();
            this.mNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPhoneColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mEmailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mCityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mWebsiteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mLocationsGroupBox.SuspendLayout();
            this.mViewModeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDispensariesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // mUrlLabel
            // 
            this.mUrlLabel.AutoSize = true;
            this.mUrlLabel.Location = new System.Drawing.Point(12, 15);
            this.mUrlLabel.Name = "mUrlLabel";
            this.mUrlLabel.Size = new System.Drawing.Size(70, 13);
            this.mUrlLabel.TabIndex = 0;
            this.mUrlLabel.Text = "Search URL:";
            // 
            // mUrlTextBox
            // 
            this.mUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mUrlTextBox.Location = new System.Drawing.Point(90, 12);
            this.mUrlTextBox.Name = "mUrlTextBox";
            this.mUrlTextBox.Size = new System.Drawing.Size(600, 20);
            this.mUrlTextBox.TabIndex = 1;
            // 
            // mStartButton
            // 
            this.mStartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mStartButton.Location = new System.Drawing.Point(700, 10);
            this.mStartButton.Name = "mStartButton";
            this.mStartButton.Size = new System.Drawing.Size(90, 25);
            this.mStartButton.TabIndex = 2;
            this.mStartButton.Text = "Start";
            this.mStartButton.UseVisualStyleBackColor = true;
            this.mStartButton.Click += new System.EventHandler(this.mStartButton_Click);
            // 
            // mStopButton
            // 
            this.mStopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mStopButton.Enabled = false;
            this.mStopButton.Location = new System.Drawing.Point(798, 10);
            this.mStopButton.Name = "mStopButton";
            this.mStopButton.Size = new System.Drawing.Size(90, 25);
            this.mStopButton.TabIndex = 3;
            this.mStopButton.Text = "Stop";
            this.mStopButton.UseVisualStyleBackColor = true;
            this.mStopButton.Click += new System.EventHandler(this.mStopButton_Click);
            // 
            // mProgressBar
            // 
            this.mProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mProgressBar.Location = new System.Drawing.Point(12, 45);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(876, 20);
            this.mProgressBar.TabIndex = 4;
            // 
            // mLocationsGroupBox
            // 
            this.mLocationsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mLocationsGroupBox.Controls.Add(this.mLoadLocationsButton);
            this.mLocationsGroupBox.Controls.Add(this.mLocationsListBox);
            this.mLocationsGroupBox.Controls.Add(this.mBulkStartButton);
            this.mLocationsGroupBox.Location = new System.Drawing.Point(12, 75);
            this.mLocationsGroupBox.Name = "mLocationsGroupBox";
            this.mLocationsGroupBox.Size = new System.Drawing.Size(220, 513);
            this.mLocationsGroupBox.TabIndex = 5;
            this.mLocationsGroupBox.TabStop = false;
            this.mLocationsGroupBox.Text = "Locations";
            // 
            // mLoadLocationsButton
            // 
            this.mLoadLocationsButton.Location = new System.Drawing.Point(10, 20);
            this.mLoadLocationsButton.Name = "mLoadLocationsButton";
            this.mLoadLocationsButton.Size = new System.Drawing.Size(200, 25);
            this.mLoadLocationsButton.TabIndex = 0;
            this.mLoadLocationsButton.Text = "Load locations...";
            this.mLoadLocationsButton.UseVisualStyleBackColor = true;
            this.mLoadLocationsButton.Click += new System.EventHandler(this.mLoadLocationsButton_Click);
            // 
            // mLocationsListBox
            // 
            this.mLocationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mLocationsListBox.IntegralHeight = false;
            this.mLocationsListBox.Location = new System.Drawing.Point(10, 52);
            this.mLocationsListBox.Name = "mLocationsListBox";
            this.mLocationsListBox.Size = new System.Drawing.Size(200, 420);
            this.mLocationsListBox.TabIndex = 1;
            // 
            // mBulkStartButton
            // 
            this.mBulkStartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mBulkStartButton.Location = new System.Drawing.Point(10, 478);
            this.mBulkStartButton.Name = "mBulkStartButton";
            this.mBulkStartButton.Size = new System.Drawing.Size(200, 25);
            this.mBulkStartButton.TabIndex = 2;
            this.mBulkStartButton.Text = "Start bulk";
            this.mBulkStartButton.UseVisualStyleBackColor = true;
            this.mBulkStartButton.Click += new System.EventHandler(this.mBulkStartButton_Click);
            // 
            // mViewModeGroupBox
            // 
            this.mViewModeGroupBox.Controls.Add(this.mNewOnlyRadioButton);
            this.mViewModeGroupBox.Controls.Add(this.mTodayRadioButton);
            this.mViewModeGroupBox.Controls.Add(this.mAllTimeRadioButton);
            this.mViewModeGroupBox.Location = new System.Drawing.Point(240, 75);
            this.mViewModeGroupBox.Name = "mViewModeGroupBox";
            this.mViewModeGroupBox.Size = new System.Drawing.Size(420, 45);
            this.mViewModeGroupBox.TabIndex = 6;
            this.mViewModeGroupBox.TabStop = false;
            this.mViewModeGroupBox.Text = "Show";
            // 
            // mNewOnlyRadioButton
            // 
            this.mNewOnlyRadioButton.AutoSize = true;
            this.mNewOnlyRadioButton.Checked = true;
            this.mNewOnlyRadioButton.Location = new System.Drawing.Point(10, 18);
            this.mNewOnlyRadioButton.Name = "mNewOnlyRadioButton";
            this.mNewOnlyRadioButton.Size = new System.Drawing.Size(70, 17);
            this.mNewOnlyRadioButton.TabIndex = 0;
            this.mNewOnlyRadioButton.TabStop = true;
            this.mNewOnlyRadioButton.Text = "New only";
            this.mNewOnlyRadioButton.UseVisualStyleBackColor = true;
            this.mNewOnlyRadioButton.CheckedChanged += new System.EventHandler(this.mViewModeRadioButton_CheckedChanged);
            // 
            // mTodayRadioButton
            // 
            this.mTodayRadioButton.AutoSize = true;
            this.mTodayRadioButton.Location = new System.Drawing.Point(140, 18);
            this.mTodayRadioButton.Name = "mTodayRadioButton";
            this.mTodayRadioButton.Size = new System.Drawing.Size(55, 17);
            this.mTodayRadioButton.TabIndex = 1;
            this.mTodayRadioButton.Text = "Today";
            this.mTodayRadioButton.UseVisualStyleBackColor = true;
            this.mTodayRadioButton.CheckedChanged += new System.EventHandler(this.mViewModeRadioButton_CheckedChanged);
            // 
            // mAllTimeRadioButton
            // 
            this.mAllTimeRadioButton.AutoSize = true;
            this.mAllTimeRadioButton.Location = new System.Drawing.Point(270, 18);
            this.mAllTimeRadioButton.Name = "mAllTimeRadioButton";
            this.mAllTimeRadioButton.Size = new System.Drawing.Size(60, 17);
            this.mAllTimeRadioButton.TabIndex = 2;
            this.mAllTimeRadioButton.Text = "All time";
            this.mAllTimeRadioButton.UseVisualStyleBackColor = true;
            this.mAllTimeRadioButton.CheckedChanged += new System.EventHandler(this.mViewModeRadioButton_CheckedChanged);
            // 
            // mExportButton
            // 
            this.mExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mExportButton.Location = new System.Drawing.Point(700, 85);
            this.mExportButton.Name = "mExportButton";
            this.mExportButton.Size = new System.Drawing.Size(90, 25);
            this.mExportButton.TabIndex = 7;
            this.mExportButton.Text = "Export...";
            this.mExportButton.UseVisualStyleBackColor = true;
            this.mExportButton.Click += new System.EventHandler(this.mExportButton_Click);
            // 
            // mClearHistoryButton
            // 
            this.mClearHistoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mClearHistoryButton.Location = new System.Drawing.Point(798, 85);
            this.mClearHistoryButton.Name = "mClearHistoryButton";
            this.mClearHistoryButton.Size = new System.Drawing.Size(90, 25);
            this.mClearHistoryButton.TabIndex = 8;
            this.mClearHistoryButton.Text = "Clear history";
            this.mClearHistoryButton.UseVisualStyleBackColor = true;
            this.mClearHistoryButton.Click += new System.EventHandler(this.mClearHistoryButton_Click);
            // 
            // mDispensariesGridView
            // 
            this.mDispensariesGridView.AllowUserToAddRows = false;
            this.mDispensariesGridView.AllowUserToDeleteRows = false;
            this.mDispensariesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDispensariesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDispensariesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mNameColumn,
            this.mPhoneColumn,
            this.mEmailColumn,
            this.mCityColumn,
            this.mWebsiteColumn});
            this.mDispensariesGridView.Location = new System.Drawing.Point(240, 128);
            this.mDispensariesGridView.Name = "mDispensariesGridView";
            this.mDispensariesGridView.ReadOnly = true;
            this.mDispensariesGridView.Size = new System.Drawing.Size(648, 460);
            this.mDispensariesGridView.TabIndex = 9;
            // 
            // mNameColumn
            // 
            this.mNameColumn.HeaderText = "Dispensary Name";
            this.mNameColumn.Name = "mNameColumn";
            this.mNameColumn.Width = 180;
            // 
            // mPhoneColumn
            // 
            this.mPhoneColumn.HeaderText = "Phone";
            this.mPhoneColumn.Name = "mPhoneColumn";
            // 
            // mEmailColumn
            // 
            this.mEmailColumn.HeaderText = "Email Address";
            this.mEmailColumn.Name = "mEmailColumn";
            this.mEmailColumn.Width = 140;
            // 
            // mCityColumn
            // 
            this.mCityColumn.HeaderText = "City";
            this.mCityColumn.Name = "mCityColumn";
            // 
            // mWebsiteColumn
            // 
            this.mWebsiteColumn.HeaderText = "Website";
            this.mWebsiteColumn.Name = "mWebsiteColumn";
            this.mWebsiteColumn.Width = 140;
            // 
            // mSaveFileDialog
            // 
            this.mSaveFileDialog.DefaultExt = "xlsx";
            this.mSaveFileDialog.Filter = "Excel workbook (*.xlsx)|*.xlsx";
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.mUrlLabel);
            this.Controls.Add(this.mUrlTextBox);
            this.Controls.Add(this.mStartButton);
            this.Controls.Add(this.mStopButton);
            this.Controls.Add(this.mProgressBar);
            this.Controls.Add(this.mLocationsGroupBox);
            this.Controls.Add(this.mViewModeGroupBox);
            this.Controls.Add(this.mExportButton);
            this.Controls.Add(this.mClearHistoryButton);
            this.Controls.Add(this.mDispensariesGridView);
            this.MinimumSize = new System.Drawing.Size(700, 400);
            this.Name = "FormMain";
            this.Text = "Dispensaries";
            this.mLocationsGroupBox.ResumeLayout(false);
            this.mViewModeGroupBox.ResumeLayout(false);
            this.mViewModeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDispensariesGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mUrlLabel;
        private System.Windows.Forms.TextBox mUrlTextBox;
        private System.Windows.Forms.Button mStartButton;
        private System.Windows.Forms.Button mStopButton;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.GroupBox mLocationsGroupBox;
        private System.Windows.Forms.Button mLoadLocationsButton;
        private System.Windows.Forms.ListBox mLocationsListBox;
        private System.Windows.Forms.Button mBulkStartButton;
        private System.Windows.Forms.GroupBox mViewModeGroupBox;
        private System.Windows.Forms.RadioButton mNewOnlyRadioButton;
        private System.Windows.Forms.RadioButton mTodayRadioButton;
        private System.Windows.Forms.RadioButton mAllTimeRadioButton;
        private System.Windows.Forms.Button mExportButton;
        private System.Windows.Forms.Button mClearHistoryButton;
        private System.Windows.Forms.DataGridView mDispensariesGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn mNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mPhoneColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mEmailColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mCityColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mWebsiteColumn;
        private System.Windows.Forms.SaveFileDialog mSaveFileDialog;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
    }
}
