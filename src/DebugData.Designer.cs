namespace NtripCaster
{
    partial class DebugData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugData));
            this.tbxDebugData = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbxDebugData
            // 
            resources.ApplyResources(this.tbxDebugData, "tbxDebugData");
            this.tbxDebugData.Name = "tbxDebugData";
            this.tbxDebugData.ReadOnly = true;
            // 
            // DebugData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbxDebugData);
            this.Name = "DebugData";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbxDebugData;
    }
}
