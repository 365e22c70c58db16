/*
 * Keeps a running total of minutes from free text in which each line may carry a time in brackets,
 * such as "(1:30)". Every change to the rich text box, whether typed or appended by the add, round
 * or clear buttons, goes through the TextChanged handler. That handler recomputes the total with
 * CalcTotal, shows it in the total box and raises TimeChanged. The add and round actions never
 * change the total directly; they append a tagged line whose bracketed time CalcTotal then picks
 * up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraleTo.TT.UserControls
{
    public class SummaryCalculatorUserControl : UserControl
    {
        private IContainer components;

        private Button buttonClear;

        private Label labelTotal;

        private TextBox textBoxTotal;

        private Button buttonRoundUp;

        private Button buttonAdd;

        private RichTextBox textBoxSummaryInput;

        private Button buttonCopyTime;

        public static int ctrlWidth => 268;

        public static int ctrlHeight => 189;

        public event EventHandler TimeChanged;

        public SummaryCalculatorUserControl()
        {
            InitializeComponent();
            Width = ctrlWidth;
            Height = ctrlHeight;
            setToolTips();
        }

        private void setToolTips()
        {
            HelpForm.setToolTip(textBoxSummaryInput, Properties.Resources.ToolTipSummaryGroupCalculatorMainText);
            HelpForm.setToolTip(textBoxTotal, Properties.Resources.ToolTipSummaryGroupCalculatorTotal);
            HelpForm.setToolTip(labelTotal, Properties.Resources.ToolTipSummaryGroupCalculatorTotal);
            HelpForm.setToolTip(buttonAdd, Properties.Resources.ToolTipSummaryGroupCalculatorAddTime);
            HelpForm.setToolTip(buttonRoundUp, Properties.Resources.ToolTipSummaryGroupCalculatorRound);
            HelpForm.setToolTip(buttonClear, Properties.Resources.ToolTipSummaryGroupCalculatorClear);
            HelpForm.setToolTip(buttonCopyTime, Properties.Resources.ToolTipSummaryGroupCalculatorCopyTime);
        }

        /// <summary>
        /// The setter drops carriage returns so that CalcTotal, which splits only on "\n", sees no
        /// stray "\r". It also ends the text with "\n" so that lines appended later start on a line
        /// of their own.
        /// </summary>
        public string SummaryInput
        {
            get
            {
                return textBoxSummaryInput.Text;
            }
            set
            {
                textBoxSummaryInput.Text = value.Replace("\r", "");
                if (!textBoxSummaryInput.Text.EndsWith("\n"))
                {
                    textBoxSummaryInput.Text += "\n";
                }
            }
        }

        /// <summary>
        /// Reparses the whole text on every read, so each caller gets the value for the text as it
        /// stands.
        /// </summary>
        public int TotalMinutes => CalcTotal(textBoxSummaryInput.Text);

        public string TimeSummary => DraleTo.TT.TimeSummary.getTimeSummary("", TotalMinutes);

        public void Clear()
        {
            textBoxSummaryInput.Clear();
        }

        public string RoundUp()
        {
            return RoundUp(TotalMinutes);
        }

        public string RoundUp(int totalMinutes)
        {
            // The C# remainder takes the sign of the dividend. With a total of 50 and a setting of
            // 15 the remainder is 5, and the positive branch asks for |5 - 15| = 10 minutes, the
            // gap up to 60. A setting of zero makes this line throw DivideByZeroException.
            int remainder = TotalMinutes % Properties.Settings.Default.SummaryCalculatorRoundingMinutes;
            if (remainder != 0)
            {
                // With a negative setting the remainder is negated instead: a total of 50 and a
                // setting of -15 gives 50 % -15 = 5, so the values for -5 minutes are used.
                DraleTo.TT.TimeSummary timeSummary = (Properties.Settings.Default.SummaryCalculatorRoundingMinutes < 0) ? DraleTo.TT.TimeSummary.getTimeSummaryValues(remainder * -1) : DraleTo.TT.TimeSummary.getTimeSummaryValues(Math.Abs(remainder - Properties.Settings.Default.SummaryCalculatorRoundingMinutes));
                string text = "(" + timeSummary.hours + ":" + timeSummary.minutes + ")";
                // A newline is added first only when the text lacks one, so the "[Rounding]" entry
                // sits on its own line and CalcTotal reads its bracket separately. A remainder of
                // 0 appends nothing.
                textBoxSummaryInput.Text = textBoxSummaryInput.Text + (textBoxSummaryInput.Text.EndsWith("\n") ? "" : "\n") + "[Rounding] " + text + "\n";
            }
            return null;
        }

        public void Add15MinuteTask()
        {
            // A negative setting is written as "(-0:N)" because CalcTotal carries a minus on the
            // hours over to the minutes, so -15 yields "(-0:15)" and takes 15 off. A setting of 90
            // yields "(0:90)", which still counts as 90. The empty-text check keeps the first
            // entry from starting with a blank line.
            if (Properties.Settings.Default.SummaryCalculatorAddTaskMinutes < 0)
            {
                textBoxSummaryInput.Text = textBoxSummaryInput.Text + (textBoxSummaryInput.Text == "" || textBoxSummaryInput.Text.EndsWith("\n") ? "" : "\n") + "[NewTask] (-0:" + Math.Abs(Properties.Settings.Default.SummaryCalculatorAddTaskMinutes).ToString() + ")\n";
            }
            else
            {
                textBoxSummaryInput.Text = textBoxSummaryInput.Text + (textBoxSummaryInput.Text == "" || textBoxSummaryInput.Text.EndsWith("\n") ? "" : "\n") + "[NewTask] (0:" + Properties.Settings.Default.SummaryCalculatorAddTaskMinutes.ToString() + ")\n";
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            Add15MinuteTask();
        }

        private void buttonRoundUp_Click(object sender, EventArgs e)
        {
            RoundUp();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Runs for programmatic edits too, so Clear, add and round all refresh the total box and
        /// notify TimeChanged subscribers, who receive null event arguments.
        /// </summary>
        private void textBoxSummaryInput_TextChanged(object sender, EventArgs e)
        {
            textBoxTotal.Text = TimeSummary;
            if (this.TimeChanged != null)
            {
                this.TimeChanged(this, null);
            }
        }

        public static int CalcTotal(string summaryInput)
        {
            // Only "\n" separates lines and empty lines are dropped, so an empty string or text
            // without brackets totals 0.
            List<string> lines = new List<string>(summaryInput.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
            int total = 0;
            foreach (string line in lines)
            {
                // The lookarounds capture the text between each "(" and the nearest following ")".
                // Only the last bracket on a line counts, so "Call (ref 2) (0:45)" adds 45, while
                // "(1:00) (note)" adds nothing because "note" fails to parse.
                MatchCollection matches = Regex.Matches(line, "(?<=\\().+?(?=\\))");
                if (matches.Count > 0)
                {
                    string[] parts = matches[matches.Count - 1].Value.Split(':');
                    // A part that is not a number is skipped rather than failing. A bracket
                    // without a colon is read as hours only, so "(2)" adds 120. A minus before the
                    // hours applies to the minutes as well, so "(-0:15)" takes 15 away.
                    if (int.TryParse(parts[0], out int hours))
                    {
                        total += hours * 60;
                    }
                    if (parts.Length > 1 && int.TryParse(parts[1], out int minutes))
                    {
                        total += parts[0].Trim().StartsWith("-") ? -minutes : minutes;
                    }
                }
            }
            return total;
        }

        private void buttonCopyTime_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.SummaryCalculatorCopyAsDecimal)
            {
                Clipboard.SetText(DraleTo.TT.TimeSummary.getTimeSummaryValues(TotalMinutes).timeAsDecimal);
            }
            else
            {
                // Any outer brackets are trimmed off the minimised summary, leaving the bare time
                // on the clipboard.
                Clipboard.SetText(DraleTo.TT.TimeSummary.getMinimisedTimeSummary(TotalMinutes).TrimStart('(').TrimEnd(')'));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates components, so it stays null and only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons anchor to the bottom right and the total box stretches with the width, while
        /// the input box has no anchor and keeps its fixed size at the top left.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClear = new System.Windows.Forms.Button();
            this.labelTotal = new System.Windows.Forms.Label();
            this.textBoxTotal = new System.Windows.Forms.TextBox();
            this.buttonRoundUp = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.textBoxSummaryInput = new System.Windows.Forms.RichTextBox();
            this.buttonCopyTime = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(226, 163);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(39, 23);
            this.buttonClear.TabIndex = 4;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(8, 168);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(34, 13);
            this.labelTotal.TabIndex = 6;
            this.labelTotal.Text = "Total:";
            // 
            // textBoxTotal
            // 
            this.textBoxTotal.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTotal.Location = new System.Drawing.Point(45, 165);
            this.textBoxTotal.Name = "textBoxTotal";
            this.textBoxTotal.Size = new System.Drawing.Size(101, 20);
            this.textBoxTotal.TabIndex = 1;
            // 
            // buttonRoundUp
            // 
            this.buttonRoundUp.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRoundUp.Location = new System.Drawing.Point(180, 163);
            this.buttonRoundUp.Name = "buttonRoundUp";
            this.buttonRoundUp.Size = new System.Drawing.Size(47, 23);
            this.buttonRoundUp.TabIndex = 3;
            this.buttonRoundUp.Text = "Round";
            this.buttonRoundUp.UseVisualStyleBackColor = true;
            this.buttonRoundUp.Click += new System.EventHandler(this.buttonRoundUp_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.Location = new System.Drawing.Point(163, 163);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(18, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "+";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // textBoxSummaryInput
            // 
            this.textBoxSummaryInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSummaryInput.Location = new System.Drawing.Point(0, 0);
            this.textBoxSummaryInput.Name = "textBoxSummaryInput";
            this.textBoxSummaryInput.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBoxSummaryInput.Size = new System.Drawing.Size(269, 163);
            this.textBoxSummaryInput.TabIndex = 7;
            this.textBoxSummaryInput.Text = "";
            this.textBoxSummaryInput.TextChanged += new System.EventHandler(this.textBoxSummaryInput_TextChanged);
            // 
            // buttonCopyTime
            // 
            this.buttonCopyTime.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyTime.Location = new System.Drawing.Point(146, 163);
            this.buttonCopyTime.Name = "buttonCopyTime";
            this.buttonCopyTime.Size = new System.Drawing.Size(18, 23);
            this.buttonCopyTime.TabIndex = 8;
            this.buttonCopyTime.Text = "C";
            this.buttonCopyTime.UseVisualStyleBackColor = true;
            this.buttonCopyTime.Click += new System.EventHandler(this.buttonCopyTime_Click);
            // 
            // SummaryCalculatorUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonCopyTime);
            this.Controls.Add(this.textBoxSummaryInput);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRoundUp);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.textBoxTotal);
            this.Name = "SummaryCalculatorUserControl";
            this.Size = new System.Drawing.Size(268, 189);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
