namespace Player.Masks
{
    partial class GraphicEqMask
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers stay in the Events singleton and the timer ticks on until they are
                // released here.
                Player.Events.Instance.Play -= new System.EventHandler(OnPlay);
                Player.Events.Instance.Stop -= new System.EventHandler(OnStop);
                updateTimer.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.GraphicEqImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.GraphicEqImage)).BeginInit();
            this.SuspendLayout();
            // 
            // GraphicEqImage
            // 
            this.GraphicEqImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphicEqImage.Location = new System.Drawing.Point(0, 0);
            this.GraphicEqImage.Name = "GraphicEqImage";
            this.GraphicEqImage.Size = new System.Drawing.Size(267, 83);
            this.GraphicEqImage.TabIndex = 0;
            this.GraphicEqImage.TabStop = false;
            // 
            // GraphicEqMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.GraphicEqImage);
            this.Name = "GraphicEqMask";
            this.Size = new System.Drawing.Size(267, 83);
            ((System.ComponentModel.ISupportInitialize)(this.GraphicEqImage)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox GraphicEqImage;

    }
}
