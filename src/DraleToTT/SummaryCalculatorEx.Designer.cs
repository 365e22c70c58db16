namespace DraleTo.TT
{
    partial class SummaryCalculatorEx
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryCalculatorEx));
            this.groupBoxScratchPad = new System.Windows.Forms.GroupBox();
            this.labelViewDate = new System.Windows.Forms.Label();
            this.dateTimePickerViewDate = new System.Windows.Forms.DateTimePicker();
            this.buttonDisperse = new System.Windows.Forms.Button();
            this.textBoxSummaryWorkingOut = new System.Windows.Forms.TextBox();
            this.buttonClearWorkingOut = new System.Windows.Forms.Button();
            this.textBoxTotalWorkingOut = new System.Windows.Forms.TextBox();
            this.groupBoxCalculate = new System.Windows.Forms.GroupBox();
            this.labelGrandTotal = new System.Windows.Forms.Label();
            this.textBoxGrandTotal = new System.Windows.Forms.TextBox();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.buttonRoundAll = new System.Windows.Forms.Button();
            this.labelTimeLeft = new System.Windows.Forms.Label();
            this.textBoxTimeLeft = new System.Windows.Forms.TextBox();
            this.buttonWeek = new System.Windows.Forms.Button();
            this.groupBoxScratchPad.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxScratchPad
            // 
            this.groupBoxScratchPad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxScratchPad.Controls.Add(this.buttonWeek);
            this.groupBoxScratchPad.Controls.Add(this.labelViewDate);
            this.groupBoxScratchPad.Controls.Add(this.dateTimePickerViewDate);
            this.groupBoxScratchPad.Controls.Add(this.buttonDisperse);
            this.groupBoxScratchPad.Controls.Add(this.textBoxSummaryWorkingOut);
            this.groupBoxScratchPad.Controls.Add(this.buttonClearWorkingOut);
            this.groupBoxScratchPad.Controls.Add(this.textBoxTotalWorkingOut);
            this.groupBoxScratchPad.Location = new System.Drawing.Point(12, -4);
            this.groupBoxScratchPad.Name = "groupBoxScratchPad";
            this.groupBoxScratchPad.Size = new System.Drawing.Size(295, 471);
            this.groupBoxScratchPad.TabIndex = 0;
            this.groupBoxScratchPad.TabStop = false;
            this.groupBoxScratchPad.Text = "Scratch Pad";
            // 
            // labelViewDate
            // 
            this.labelViewDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelViewDate.AutoSize = true;
            this.labelViewDate.Location = new System.Drawing.Point(7, 420);
            this.labelViewDate.Name = "labelViewDate";
            this.labelViewDate.Size = new System.Drawing.Size(59, 13);
            this.labelViewDate.TabIndex = 4;
            this.labelViewDate.Text = "View Date:";
            // 
            // dateTimePickerViewDate
            // 
            this.dateTimePickerViewDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dateTimePickerViewDate.Location = new System.Drawing.Point(72, 417);
            this.dateTimePickerViewDate.Name = "dateTimePickerViewDate";
            this.dateTimePickerViewDate.Size = new System.Drawing.Size(217, 20);
            this.dateTimePickerViewDate.TabIndex = 5;
            this.dateTimePickerViewDate.ValueChanged += new System.EventHandler(this.dateTimePickerViewDate_ValueChanged);
            // 
            // buttonDisperse
            // 
            this.buttonDisperse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDisperse.Location = new System.Drawing.Point(185, 389);
            this.buttonDisperse.Name = "buttonDisperse";
            this.buttonDisperse.Size = new System.Drawing.Size(59, 23);
            this.buttonDisperse.TabIndex = 2;
            this.buttonDisperse.Text = "&Disperse";
            this.buttonDisperse.UseVisualStyleBackColor = true;
            this.buttonDisperse.Click += new System.EventHandler(this.buttonDisperse_Click);
            // 
            // textBoxSummaryWorkingOut
            // 
            this.textBoxSummaryWorkingOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSummaryWorkingOut.Location = new System.Drawing.Point(6, 19);
            this.textBoxSummaryWorkingOut.Multiline = true;
            this.textBoxSummaryWorkingOut.Name = "textBoxSummaryWorkingOut";
            this.textBoxSummaryWorkingOut.Size = new System.Drawing.Size(283, 367);
            this.textBoxSummaryWorkingOut.TabIndex = 0;
            this.textBoxSummaryWorkingOut.TextChanged += new System.EventHandler(this.textBoxSummaryWorkingOut_TextChanged);
            // 
            // buttonClearWorkingOut
            // 
            this.buttonClearWorkingOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClearWorkingOut.Location = new System.Drawing.Point(250, 389);
            this.buttonClearWorkingOut.Name = "buttonClearWorkingOut";
            this.buttonClearWorkingOut.Size = new System.Drawing.Size(39, 23);
            this.buttonClearWorkingOut.TabIndex = 3;
            this.buttonClearWorkingOut.Text = "C&lear";
            this.buttonClearWorkingOut.UseVisualStyleBackColor = true;
            this.buttonClearWorkingOut.Click += new System.EventHandler(this.buttonClearWorkingOut_Click);
            // 
            // textBoxTotalWorkingOut
            // 
            this.textBoxTotalWorkingOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxTotalWorkingOut.Location = new System.Drawing.Point(6, 392);
            this.textBoxTotalWorkingOut.Name = "textBoxTotalWorkingOut";
            this.textBoxTotalWorkingOut.Size = new System.Drawing.Size(173, 20);
            this.textBoxTotalWorkingOut.TabIndex = 1;
            // 
            // groupBoxCalculate
            // 
            this.groupBoxCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCalculate.Location = new System.Drawing.Point(313, 12);
            this.groupBoxCalculate.Name = "groupBoxCalculate";
            this.groupBoxCalculate.Size = new System.Drawing.Size(486, 432);
            this.groupBoxCalculate.TabIndex = 1;
            this.groupBoxCalculate.TabStop = false;
            this.groupBoxCalculate.Text = "Group Calculators";
            this.groupBoxCalculate.Resize += new System.EventHandler(this.groupBoxCalculate_Resize);
            // 
            // labelGrandTotal
            // 
            this.labelGrandTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGrandTotal.AutoSize = true;
            this.labelGrandTotal.Location = new System.Drawing.Point(473, 454);
            this.labelGrandTotal.Name = "labelGrandTotal";
            this.labelGrandTotal.Size = new System.Drawing.Size(66, 13);
            this.labelGrandTotal.TabIndex = 4;
            this.labelGrandTotal.Text = "Grand Total:";
            // 
            // textBoxGrandTotal
            // 
            this.textBoxGrandTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGrandTotal.Location = new System.Drawing.Point(545, 452);
            this.textBoxGrandTotal.Name = "textBoxGrandTotal";
            this.textBoxGrandTotal.Size = new System.Drawing.Size(100, 20);
            this.textBoxGrandTotal.TabIndex = 5;
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearAll.Location = new System.Drawing.Point(728, 450);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(71, 23);
            this.buttonClearAll.TabIndex = 7;
            this.buttonClearAll.Text = "&Clear All";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // buttonRoundAll
            // 
            this.buttonRoundAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRoundAll.Location = new System.Drawing.Point(651, 450);
            this.buttonRoundAll.Name = "buttonRoundAll";
            this.buttonRoundAll.Size = new System.Drawing.Size(71, 23);
            this.buttonRoundAll.TabIndex = 6;
            this.buttonRoundAll.Text = "&Round All";
            this.buttonRoundAll.UseVisualStyleBackColor = true;
            this.buttonRoundAll.Click += new System.EventHandler(this.buttonRoundAll_Click);
            // 
            // labelTimeLeft
            // 
            this.labelTimeLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTimeLeft.AutoSize = true;
            this.labelTimeLeft.Location = new System.Drawing.Point(309, 454);
            this.labelTimeLeft.Name = "labelTimeLeft";
            this.labelTimeLeft.Size = new System.Drawing.Size(54, 13);
            this.labelTimeLeft.TabIndex = 2;
            this.labelTimeLeft.Text = "Time Left:";
            // 
            // textBoxTimeLeft
            // 
            this.textBoxTimeLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTimeLeft.Location = new System.Drawing.Point(369, 450);
            this.textBoxTimeLeft.Name = "textBoxTimeLeft";
            this.textBoxTimeLeft.Size = new System.Drawing.Size(100, 20);
            this.textBoxTimeLeft.TabIndex = 3;
            // 
            // buttonWeek
            // 
            this.buttonWeek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonWeek.Location = new System.Drawing.Point(6, 442);
            this.buttonWeek.Name = "buttonWeek";
            this.buttonWeek.Size = new System.Drawing.Size(75, 23);
            this.buttonWeek.TabIndex = 8;
            this.buttonWeek.Text = "Week";
            this.buttonWeek.UseVisualStyleBackColor = true;
            this.buttonWeek.Click += new System.EventHandler(this.buttonWeek_Click);
            // 
            // SummaryCalculatorEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 485);
            this.Controls.Add(this.textBoxTimeLeft);
            this.Controls.Add(this.labelTimeLeft);
            this.Controls.Add(this.buttonRoundAll);
            this.Controls.Add(this.labelGrandTotal);
            this.Controls.Add(this.textBoxGrandTotal);
            this.Controls.Add(this.buttonClearAll);
            this.Controls.Add(this.groupBoxCalculate);
            this.Controls.Add(this.groupBoxScratchPad);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(630, 300);
            this.Name = "SummaryCalculatorEx";
            this.Text = "Summary Calculator";
            this.groupBoxScratchPad.ResumeLayout(false);
            this.groupBoxScratchPad.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxScratchPad;
        private System.Windows.Forms.Button buttonDisperse;
        private System.Windows.Forms.TextBox textBoxSummaryWorkingOut;
        private System.Windows.Forms.Button buttonClearWorkingOut;
        private System.Windows.Forms.TextBox textBoxTotalWorkingOut;
        private System.Windows.Forms.GroupBox groupBoxCalculate;
        private System.Windows.Forms.Label labelGrandTotal;
        private System.Windows.Forms.TextBox textBoxGrandTotal;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.Button buttonRoundAll;
        private System.Windows.Forms.Label labelTimeLeft;
        private System.Windows.Forms.TextBox textBoxTimeLeft;
        private System.Windows.Forms.Label labelViewDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerViewDate;
        private System.Windows.Forms.Button buttonWeek;
    }
}
