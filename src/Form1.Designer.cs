using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyCalc
{
	public partial class Form1
	{
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose (bool disposing)
		{
			if ((disposing && (components != null))) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}
		
		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(Form1));
			this.panelExpression = new Panel ();
			this.textBoxExpression = new TextBox ();
			this.panelResult = new Panel ();
			this.radioButtonDeg = new RadioButton ();
			this.radioButtonRad = new RadioButton ();
			this.buttonExit = new Button ();
			this.textBoxResult = new TextBox ();
			this.buttonClear = new Button ();
			this.buttonExecute = new Button ();
			this.textBoxRPN = new TextBox ();
			this.panelExpression.SuspendLayout ();
			this.panelResult.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// panelExpression
			// 
			this.panelExpression.Controls.Add (this.textBoxExpression);
			this.panelExpression.Dock = DockStyle.Top;
			this.panelExpression.Location = new Point (0, 0);
			this.panelExpression.Name = "panelExpression";
			this.panelExpression.Size = new Size (284, 155);
			this.panelExpression.TabIndex = 0;
			// 
			// textBoxExpression
			// 
			this.textBoxExpression.Dock = DockStyle.Fill;
			this.textBoxExpression.Font = new Font ("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.textBoxExpression.Location = new Point (0, 0);
			this.textBoxExpression.Multiline = true;
			this.textBoxExpression.Name = "textBoxExpression";
			this.textBoxExpression.ScrollBars = ScrollBars.Vertical;
			this.textBoxExpression.Size = new Size (284, 155);
			this.textBoxExpression.TabIndex = 0;
			// 
			// panelResult
			// 
			this.panelResult.Controls.Add (this.radioButtonDeg);
			this.panelResult.Controls.Add (this.radioButtonRad);
			this.panelResult.Controls.Add (this.buttonExit);
			this.panelResult.Controls.Add (this.textBoxResult);
			this.panelResult.Controls.Add (this.buttonClear);
			this.panelResult.Controls.Add (this.buttonExecute);
			this.panelResult.Dock = DockStyle.Bottom;
			this.panelResult.Location = new Point (0, 234);
			this.panelResult.Name = "panelResult";
			this.panelResult.Size = new Size (284, 100);
			this.panelResult.TabIndex = 1;
			// 
			// radioButtonDeg
			// 
			this.radioButtonDeg.AutoSize = true;
			this.radioButtonDeg.Location = new Point (12, 3);
			this.radioButtonDeg.Name = "radioButtonDeg";
			this.radioButtonDeg.Size = new Size (43, 16);
			this.radioButtonDeg.TabIndex = 5;
			this.radioButtonDeg.TabStop = true;
			this.radioButtonDeg.Text = "Deg";
			this.radioButtonDeg.UseVisualStyleBackColor = true;
			// 
			// radioButtonRad
			// 
			this.radioButtonRad.AutoSize = true;
			this.radioButtonRad.Location = new Point (12, 23);
			this.radioButtonRad.Name = "radioButtonRad";
			this.radioButtonRad.Size = new Size (43, 16);
			this.radioButtonRad.TabIndex = 4;
			this.radioButtonRad.TabStop = true;
			this.radioButtonRad.Text = "Rad";
			this.radioButtonRad.UseVisualStyleBackColor = true;
			// 
			// buttonExit
			// 
			this.buttonExit.Location = new Point (194, 48);
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.Size = new Size (78, 40);
			this.buttonExit.TabIndex = 3;
			this.buttonExit.Text = "終了";
			this.buttonExit.UseVisualStyleBackColor = true;
			this.buttonExit.Click += new EventHandler (this.buttonExit_Click);
			// 
			// textBoxResult
			// 
			this.textBoxResult.Font = new Font ("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.textBoxResult.Location = new Point (66, 0);
			this.textBoxResult.Multiline = true;
			this.textBoxResult.Name = "textBoxResult";
			this.textBoxResult.Size = new Size (218, 39);
			this.textBoxResult.TabIndex = 2;
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new Point (103, 48);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new Size (85, 40);
			this.buttonClear.TabIndex = 1;
			this.buttonClear.Text = "クリア";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new EventHandler (this.buttonClear_Click);
			// 
			// buttonExecute
			// 
			this.buttonExecute.Location = new Point (12, 48);
			this.buttonExecute.Name = "buttonExecute";
			this.buttonExecute.Size = new Size (85, 40);
			this.buttonExecute.TabIndex = 0;
			this.buttonExecute.Text = "計算";
			this.buttonExecute.UseVisualStyleBackColor = true;
			this.buttonExecute.Click += new EventHandler (this.buttonExecute_Click);
			// 
			// textBoxRPN
			// 
			this.textBoxRPN.Dock = DockStyle.Fill;
			this.textBoxRPN.Location = new Point (0, 155);
			this.textBoxRPN.Multiline = true;
			this.textBoxRPN.Name = "textBoxRPN";
			this.textBoxRPN.ScrollBars = ScrollBars.Vertical;
			this.textBoxRPN.Size = new Size (284, 79);
			this.textBoxRPN.TabIndex = 2;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new SizeF (6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (284, 334);
			this.Controls.Add (this.textBoxRPN);
			this.Controls.Add (this.panelResult);
			this.Controls.Add (this.panelExpression);
			this.Icon = ((Icon)(resources.GetObject ("$this.Icon")));
			this.MaximumSize = new Size (1000, 373);
			this.MinimumSize = new Size (300, 373);
			this.Name = "Form1";
			this.Text = "かんすう電卓";
			this.panelExpression.ResumeLayout (false);
			this.panelExpression.PerformLayout ();
			this.panelResult.ResumeLayout (false);
			this.panelResult.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
			
		}

		private Panel panelExpression;
		private TextBox textBoxExpression;
		private Panel panelResult;
		private Button buttonExit;
		private TextBox textBoxResult;
		private Button buttonClear;
		private Button buttonExecute;
		private RadioButton radioButtonDeg;
		private RadioButton radioButtonRad;
		private TextBox textBoxRPN;
	}
}
