/*
 * Shows read-only result text in a small dialog: SetOutputText replaces the text box contents and
 * the button closes the form. The text box is anchored on all sides and grows with the form, while
 * MinimumSize keeps the window from shrinking below its initial layout.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using App.Text;

namespace App
{
    public class ResultForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label titleLabel;
        private Label hintLabel;
        private RichTextBox outputTextBox;
        private Button closeButton;

        public ResultForm()
        {
            this.InitializeComponent();
        }

        public void SetOutputText(string text)
        {
            outputTextBox.Text = text;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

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
            titleLabel = new System.Windows.Forms.Label();
            hintLabel = new System.Windows.Forms.Label();
            outputTextBox = new System.Windows.Forms.RichTextBox();
            closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // titleLabel
            //
            titleLabel.AutoSize = true;
            titleLabel.Location = new System.Drawing.Point(12, 21);
            titleLabel.Name = StringTable.GetText22();
            titleLabel.Size = new System.Drawing.Size(180, 15);
            titleLabel.TabIndex = 0;
            titleLabel.Text = StringTable.GetText23();
            //
            // hintLabel
            //
            hintLabel.AutoSize = true;
            hintLabel.Location = new System.Drawing.Point(12, 49);
            hintLabel.Name = StringTable.GetText24();
            hintLabel.Size = new System.Drawing.Size(235, 15);
            hintLabel.TabIndex = 1;
            hintLabel.Text = StringTable.GetText25();
            //
            // outputTextBox
            //
            outputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            outputTextBox.Location = new System.Drawing.Point(15, 78);
            outputTextBox.Name = StringTable.GetText26();
            outputTextBox.ReadOnly = true;
            outputTextBox.Size = new System.Drawing.Size(313, 221);
            outputTextBox.TabIndex = 2;
            outputTextBox.Text = StringTable.GetText1();
            //
            // closeButton
            //
            closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            closeButton.Location = new System.Drawing.Point(253, 305);
            closeButton.Name = StringTable.GetText27();
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 3;
            closeButton.Text = StringTable.GetText28();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            //
            // ResultForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 336);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.outputTextBox);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.titleLabel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(356, 375);
            this.Name = StringTable.GetText30();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = StringTable.GetText31();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
