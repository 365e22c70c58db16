namespace DraleTo.TT
{
    partial class Summary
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Summary));
            this.buttonNextDay = new System.Windows.Forms.Button();
            this.buttonToday = new System.Windows.Forms.Button();
            this.textBoxSummary = new System.Windows.Forms.TextBox();
            this.buttonPreviousDay = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSummaryCalc = new System.Windows.Forms.Button();
            this.textBoxTotal = new System.Windows.Forms.TextBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelDoubleClickLinesAbove = new System.Windows.Forms.Label();
            this.dateTimePickerStartDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxLastXDays = new System.Windows.Forms.TextBox();
            this.buttonLastXDays = new System.Windows.Forms.Button();
            this.buttonBackXDays = new System.Windows.Forms.Button();
            this.buttonForwardXDays = new System.Windows.Forms.Button();
            this.labelFrom = new System.Windows.Forms.Label();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.labelLast = new System.Windows.Forms.Label();
            this.labelSearch = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonNextDay
            // 
            this.buttonNextDay.Location = new System.Drawing.Point(89, 4);
            this.buttonNextDay.Name = "buttonNextDay";
            this.buttonNextDay.Size = new System.Drawing.Size(75, 23);
            this.buttonNextDay.TabIndex = 1;
            this.buttonNextDay.Text = "&Next Day >";
            this.buttonNextDay.UseVisualStyleBackColor = true;
            this.buttonNextDay.Click += new System.EventHandler(this.buttonNextDay_Click);
            // 
            // buttonToday
            // 
            this.buttonToday.Location = new System.Drawing.Point(170, 4);
            this.buttonToday.Name = "buttonToday";
            this.buttonToday.Size = new System.Drawing.Size(75, 23);
            this.buttonToday.TabIndex = 2;
            this.buttonToday.Text = "&Today";
            this.buttonToday.UseVisualStyleBackColor = true;
            this.buttonToday.Click += new System.EventHandler(this.buttonToday_Click);
            // 
            // textBoxSummary
            // 
            this.textBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSummary.Location = new System.Drawing.Point(2, 58);
            this.textBoxSummary.Multiline = true;
            this.textBoxSummary.Name = "textBoxSummary";
            this.textBoxSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSummary.Size = new System.Drawing.Size(465, 498);
            this.textBoxSummary.TabIndex = 14;
            this.textBoxSummary.DoubleClick += new System.EventHandler(this.textBoxSummary_DoubleClick);
            // 
            // buttonPreviousDay
            // 
            this.buttonPreviousDay.Location = new System.Drawing.Point(8, 4);
            this.buttonPreviousDay.Name = "buttonPreviousDay";
            this.buttonPreviousDay.Size = new System.Drawing.Size(75, 23);
            this.buttonPreviousDay.TabIndex = 0;
            this.buttonPreviousDay.Text = "< &Prev Day";
            this.buttonPreviousDay.UseVisualStyleBackColor = true;
            this.buttonPreviousDay.Click += new System.EventHandler(this.buttonPreviousDay_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(426, 4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(41, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonSummaryCalc
            // 
            this.buttonSummaryCalc.Location = new System.Drawing.Point(379, 5);
            this.buttonSummaryCalc.Name = "buttonSummaryCalc";
            this.buttonSummaryCalc.Size = new System.Drawing.Size(41, 23);
            this.buttonSummaryCalc.TabIndex = 5;
            this.buttonSummaryCalc.Text = "&Calc";
            this.buttonSummaryCalc.UseVisualStyleBackColor = true;
            this.buttonSummaryCalc.Click += new System.EventHandler(this.buttonSummaryCalc_Click);
            // 
            // textBoxTotal
            // 
            this.textBoxTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTotal.Location = new System.Drawing.Point(216, 561);
            this.textBoxTotal.Name = "textBoxTotal";
            this.textBoxTotal.Size = new System.Drawing.Size(170, 20);
            this.textBoxTotal.TabIndex = 8;
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Location = new System.Drawing.Point(392, 561);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 20);
            this.buttonReset.TabIndex = 9;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(176, 565);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(34, 13);
            this.labelTotal.TabIndex = 10;
            this.labelTotal.Text = "Total:";
            // 
            // labelDoubleClickLinesAbove
            // 
            this.labelDoubleClickLinesAbove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDoubleClickLinesAbove.AutoSize = true;
            this.labelDoubleClickLinesAbove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDoubleClickLinesAbove.Location = new System.Drawing.Point(-1, 564);
            this.labelDoubleClickLinesAbove.Name = "labelDoubleClickLinesAbove";
            this.labelDoubleClickLinesAbove.Size = new System.Drawing.Size(174, 13);
            this.labelDoubleClickLinesAbove.TabIndex = 11;
            this.labelDoubleClickLinesAbove.Text = "Double click lines above to add to -";
            // 
            // dateTimePickerStartDate
            // 
            this.dateTimePickerStartDate.Location = new System.Drawing.Point(48, 32);
            this.dateTimePickerStartDate.Name = "dateTimePickerStartDate";
            this.dateTimePickerStartDate.Size = new System.Drawing.Size(197, 20);
            this.dateTimePickerStartDate.TabIndex = 8;
            this.dateTimePickerStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerStartDate_ValueChanged);
            // 
            // textBoxLastXDays
            // 
            this.textBoxLastXDays.Location = new System.Drawing.Point(279, 32);
            this.textBoxLastXDays.Name = "textBoxLastXDays";
            this.textBoxLastXDays.Size = new System.Drawing.Size(31, 20);
            this.textBoxLastXDays.TabIndex = 10;
            this.textBoxLastXDays.Text = "10";
            this.textBoxLastXDays.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLastXDays_KeyDown);
            // 
            // buttonLastXDays
            // 
            this.buttonLastXDays.Location = new System.Drawing.Point(316, 31);
            this.buttonLastXDays.Name = "buttonLastXDays";
            this.buttonLastXDays.Size = new System.Drawing.Size(57, 23);
            this.buttonLastXDays.TabIndex = 11;
            this.buttonLastXDays.Text = "&Days";
            this.buttonLastXDays.UseVisualStyleBackColor = true;
            this.buttonLastXDays.Click += new System.EventHandler(this.buttonLastXDays_Click);
            // 
            // buttonBackXDays
            // 
            this.buttonBackXDays.Location = new System.Drawing.Point(379, 31);
            this.buttonBackXDays.Name = "buttonBackXDays";
            this.buttonBackXDays.Size = new System.Drawing.Size(41, 23);
            this.buttonBackXDays.TabIndex = 12;
            this.buttonBackXDays.Text = "&<";
            this.buttonBackXDays.UseVisualStyleBackColor = true;
            this.buttonBackXDays.Click += new System.EventHandler(this.buttonBackXDays_Click);
            // 
            // buttonForwardXDays
            // 
            this.buttonForwardXDays.Location = new System.Drawing.Point(426, 31);
            this.buttonForwardXDays.Name = "buttonForwardXDays";
            this.buttonForwardXDays.Size = new System.Drawing.Size(41, 23);
            this.buttonForwardXDays.TabIndex = 13;
            this.buttonForwardXDays.Text = "&>";
            this.buttonForwardXDays.UseVisualStyleBackColor = true;
            this.buttonForwardXDays.Click += new System.EventHandler(this.buttonForwardXDays_Click);
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(12, 35);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(30, 13);
            this.labelFrom.TabIndex = 7;
            this.labelFrom.Text = "From";
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(279, 6);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(94, 20);
            this.textBoxSearch.TabIndex = 4;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // labelLast
            // 
            this.labelLast.AutoSize = true;
            this.labelLast.Location = new System.Drawing.Point(252, 35);
            this.labelLast.Name = "labelLast";
            this.labelLast.Size = new System.Drawing.Size(27, 13);
            this.labelLast.TabIndex = 9;
            this.labelLast.Text = "Last";
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new System.Drawing.Point(251, 9);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(27, 13);
            this.labelSearch.TabIndex = 3;
            this.labelSearch.Text = "&Find";
            // 
            // Summary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(470, 582);
            this.Controls.Add(this.labelSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.buttonForwardXDays);
            this.Controls.Add(this.buttonBackXDays);
            this.Controls.Add(this.textBoxLastXDays);
            this.Controls.Add(this.labelLast);
            this.Controls.Add(this.buttonLastXDays);
            this.Controls.Add(this.dateTimePickerStartDate);
            this.Controls.Add(this.labelDoubleClickLinesAbove);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxTotal);
            this.Controls.Add(this.buttonSummaryCalc);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonPreviousDay);
            this.Controls.Add(this.textBoxSummary);
            this.Controls.Add(this.buttonToday);
            this.Controls.Add(this.buttonNextDay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Summary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Summary";
            this.Shown += new System.EventHandler(this.Summary_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Summary_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonNextDay;
        private System.Windows.Forms.Button buttonToday;
        private System.Windows.Forms.TextBox textBoxSummary;
        private System.Windows.Forms.Button buttonPreviousDay;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonSummaryCalc;
        private System.Windows.Forms.TextBox textBoxTotal;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label labelDoubleClickLinesAbove;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartDate;
        private System.Windows.Forms.TextBox textBoxLastXDays;
        private System.Windows.Forms.Button buttonLastXDays;
        private System.Windows.Forms.Button buttonBackXDays;
        private System.Windows.Forms.Button buttonForwardXDays;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Label labelLast;
        private System.Windows.Forms.Label labelSearch;
    }
}
