namespace CPS_NoneDisplay
{
    partial class FormSystemInfo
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
            this.propertyGridSystemInfo = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGridSystemInfo
            // 
            this.propertyGridSystemInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridSystemInfo.Location = new System.Drawing.Point(0, 0);
            this.propertyGridSystemInfo.Name = "propertyGridSystemInfo";
            this.propertyGridSystemInfo.Size = new System.Drawing.Size(384, 561);
            this.propertyGridSystemInfo.TabIndex = 0;
            // 
            // FormSystemInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 561);
            this.Controls.Add(this.propertyGridSystemInfo);
            this.Name = "FormSystemInfo";
            this.Text = "System settings";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGridSystemInfo;
    }
}
