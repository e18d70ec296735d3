namespace Player.Dialogs
{
	partial class PlaybackErrorForm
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
			if (disposing) {
				if (components != null) {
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
            this.advancedDetails = new System.Windows.Forms.TextBox();
            this.moreInfo = new System.Windows.Forms.Button();
            this.errorTitle = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.errorDescription = new System.Windows.Forms.Label();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedDetails
            // 
            this.advancedDetails.AcceptsReturn = true;
            this.advancedDetails.AcceptsTab = true;
            this.advancedDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedDetails.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedDetails.Location = new System.Drawing.Point(0, 102);
            this.advancedDetails.Multiline = true;
            this.advancedDetails.Name = "advancedDetails";
            this.advancedDetails.ReadOnly = true;
            this.advancedDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.advancedDetails.Size = new System.Drawing.Size(549, 214);
            this.advancedDetails.TabIndex = 0;
            // 
            // moreInfo
            // 
            this.moreInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.moreInfo.Location = new System.Drawing.Point(353, 60);
            this.moreInfo.Name = "moreInfo";
            this.moreInfo.Size = new System.Drawing.Size(89, 27);
            this.moreInfo.TabIndex = 1;
            this.moreInfo.Text = "More info";
            this.moreInfo.UseVisualStyleBackColor = true;
            this.moreInfo.Click += new System.EventHandler(this.moreInfo_Click);
            // 
            // errorTitle
            // 
            this.errorTitle.AutoSize = true;
            this.errorTitle.Location = new System.Drawing.Point(3, 9);
            this.errorTitle.Name = "errorTitle";
            this.errorTitle.Size = new System.Drawing.Size(350, 13);
            this.errorTitle.TabIndex = 2;
            this.errorTitle.Text = "Metal Player is unable to play this file. Click More Info to see more details.";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(448, 60);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(89, 27);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.errorDescription);
            this.topPanel.Controls.Add(this.errorTitle);
            this.topPanel.Controls.Add(this.closeButton);
            this.topPanel.Controls.Add(this.moreInfo);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(549, 102);
            this.topPanel.TabIndex = 4;
            // 
            // errorDescription
            // 
            this.errorDescription.AutoSize = true;
            this.errorDescription.Location = new System.Drawing.Point(3, 37);
            this.errorDescription.Name = "errorDescription";
            this.errorDescription.Size = new System.Drawing.Size(32, 13);
            this.errorDescription.TabIndex = 4;
            this.errorDescription.Text = "Error!";
            // 
            // PlaybackErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 316);
            this.Controls.Add(this.advancedDetails);
            this.Controls.Add(this.topPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlaybackErrorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unable to play file";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PlaybackErrorForm_Load);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        private System.Windows.Forms.TextBox advancedDetails;
        private System.Windows.Forms.Button moreInfo;
        private System.Windows.Forms.Label errorTitle;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label errorDescription;
	}
}
