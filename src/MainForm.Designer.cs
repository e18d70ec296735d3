namespace Player
{
    partial class MainForm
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.itemBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.playButton = new System.Windows.Forms.Button();
            this.pauseButton = new System.Windows.Forms.Button();
            this.resumeButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.positionLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.seekBar = new System.Windows.Forms.TrackBar();
            this.infoBox = new System.Windows.Forms.TextBox();
            this.volumeLabel = new System.Windows.Forms.Label();
            this.volumeBar = new System.Windows.Forms.TrackBar();
            this.balanceLabel = new System.Windows.Forms.Label();
            this.balanceBar = new System.Windows.Forms.TrackBar();
            this.graphicEqMask = new Player.Masks.GraphicEqMask();
            this.styleLabel = new System.Windows.Forms.Label();
            this.styleBox = new System.Windows.Forms.NumericUpDown();
            this.equalizerLabel = new System.Windows.Forms.Label();
            this.chorusLabel = new System.Windows.Forms.Label();
            this.chorusBar = new System.Windows.Forms.TrackBar();
            this.echoLabel = new System.Windows.Forms.Label();
            this.echoBar = new System.Windows.Forms.TrackBar();
            this.positionTimer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.seekBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.volumeBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chorusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.echoBar)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBox
            // 
            this.itemBox.Location = new System.Drawing.Point(12, 14);
            this.itemBox.Size = new System.Drawing.Size(430, 20);
            this.itemBox.Name = "itemBox";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(448, 12);
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.Text = "Browse...";
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // playButton
            // 
            this.playButton.Location = new System.Drawing.Point(529, 12);
            this.playButton.Size = new System.Drawing.Size(75, 23);
            this.playButton.Text = "Play";
            this.playButton.Name = "playButton";
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // pauseButton
            // 
            this.pauseButton.Location = new System.Drawing.Point(12, 41);
            this.pauseButton.Size = new System.Drawing.Size(75, 23);
            this.pauseButton.Text = "Pause";
            this.pauseButton.Name = "pauseButton";
            this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
            // 
            // resumeButton
            // 
            this.resumeButton.Location = new System.Drawing.Point(93, 41);
            this.resumeButton.Size = new System.Drawing.Size(75, 23);
            this.resumeButton.Text = "Resume";
            this.resumeButton.Name = "resumeButton";
            this.resumeButton.Click += new System.EventHandler(this.resumeButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(174, 41);
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.Text = "Stop";
            this.stopButton.Name = "stopButton";
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(260, 46);
            this.statusLabel.Size = new System.Drawing.Size(130, 13);
            this.statusLabel.Text = "Stopped";
            this.statusLabel.Name = "statusLabel";
            // 
            // positionLabel
            // 
            this.positionLabel.Location = new System.Drawing.Point(400, 46);
            this.positionLabel.Size = new System.Drawing.Size(204, 13);
            this.positionLabel.Text = "0:00:00 / 0:00:00";
            this.positionLabel.Name = "positionLabel";
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(12, 72);
            this.titleLabel.Size = new System.Drawing.Size(592, 16);
            this.titleLabel.Name = "titleLabel";
            // 
            // seekBar
            // 
            this.seekBar.Location = new System.Drawing.Point(12, 93);
            this.seekBar.Size = new System.Drawing.Size(592, 45);
            this.seekBar.Maximum = 0;
            this.seekBar.Name = "seekBar";
            this.seekBar.Scroll += new System.EventHandler(this.seekBar_Scroll);
            // 
            // infoBox
            // 
            this.infoBox.Location = new System.Drawing.Point(12, 140);
            this.infoBox.Size = new System.Drawing.Size(290, 200);
            this.infoBox.Multiline = true;
            this.infoBox.ReadOnly = true;
            this.infoBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.infoBox.Name = "infoBox";
            // 
            // volumeLabel
            // 
            this.volumeLabel.Location = new System.Drawing.Point(310, 144);
            this.volumeLabel.Size = new System.Drawing.Size(55, 13);
            this.volumeLabel.Text = "Volume";
            this.volumeLabel.Name = "volumeLabel";
            // 
            // volumeBar
            // 
            this.volumeBar.Location = new System.Drawing.Point(370, 140);
            this.volumeBar.Size = new System.Drawing.Size(234, 45);
            this.volumeBar.Maximum = 100;
            this.volumeBar.TickFrequency = 10;
            this.volumeBar.Value = 100;
            this.volumeBar.Name = "volumeBar";
            this.volumeBar.ValueChanged += new System.EventHandler(this.volumeBar_ValueChanged);
            // 
            // balanceLabel
            // 
            this.balanceLabel.Location = new System.Drawing.Point(310, 189);
            this.balanceLabel.Size = new System.Drawing.Size(55, 13);
            this.balanceLabel.Text = "Balance";
            this.balanceLabel.Name = "balanceLabel";
            // 
            // balanceBar
            // 
            this.balanceBar.Location = new System.Drawing.Point(370, 185);
            this.balanceBar.Size = new System.Drawing.Size(234, 45);
            this.balanceBar.Minimum = -10;
            this.balanceBar.Maximum = 10;
            this.balanceBar.Name = "balanceBar";
            this.balanceBar.ValueChanged += new System.EventHandler(this.balanceBar_ValueChanged);
            // 
            // graphicEqMask
            // 
            this.graphicEqMask.Location = new System.Drawing.Point(310, 230);
            this.graphicEqMask.Size = new System.Drawing.Size(294, 83);
            this.graphicEqMask.Name = "graphicEqMask";
            // 
            // styleLabel
            // 
            this.styleLabel.Location = new System.Drawing.Point(310, 322);
            this.styleLabel.Size = new System.Drawing.Size(55, 13);
            this.styleLabel.Text = "Style";
            this.styleLabel.Name = "styleLabel";
            // 
            // styleBox
            // 
            this.styleBox.Location = new System.Drawing.Point(370, 320);
            this.styleBox.Size = new System.Drawing.Size(50, 20);
            this.styleBox.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.styleBox.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.styleBox.Name = "styleBox";
            this.styleBox.ValueChanged += new System.EventHandler(this.styleBox_ValueChanged);
            // 
            // equalizerLabel
            // 
            this.equalizerLabel.Location = new System.Drawing.Point(12, 348);
            this.equalizerLabel.Size = new System.Drawing.Size(100, 13);
            this.equalizerLabel.Text = "Equalizer";
            this.equalizerLabel.Name = "equalizerLabel";
            // 
            // chorusLabel
            // 
            this.chorusLabel.Location = new System.Drawing.Point(340, 348);
            this.chorusLabel.Size = new System.Drawing.Size(45, 13);
            this.chorusLabel.Text = "Chorus";
            this.chorusLabel.Name = "chorusLabel";
            // 
            // chorusBar
            // 
            this.chorusBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.chorusBar.Location = new System.Drawing.Point(340, 366);
            this.chorusBar.Size = new System.Drawing.Size(45, 110);
            this.chorusBar.Maximum = 100;
            this.chorusBar.TickFrequency = 10;
            this.chorusBar.Name = "chorusBar";
            this.chorusBar.ValueChanged += new System.EventHandler(this.chorusBar_ValueChanged);
            // 
            // echoLabel
            // 
            this.echoLabel.Location = new System.Drawing.Point(395, 348);
            this.echoLabel.Size = new System.Drawing.Size(45, 13);
            this.echoLabel.Text = "Echo";
            this.echoLabel.Name = "echoLabel";
            // 
            // echoBar
            // 
            this.echoBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.echoBar.Location = new System.Drawing.Point(395, 366);
            this.echoBar.Size = new System.Drawing.Size(45, 110);
            this.echoBar.Maximum = 100;
            this.echoBar.TickFrequency = 10;
            this.echoBar.Name = "echoBar";
            this.echoBar.ValueChanged += new System.EventHandler(this.echoBar_ValueChanged);
            // 
            // positionTimer
            // 
            this.positionTimer.Interval = 250;
            this.positionTimer.Tick += new System.EventHandler(this.positionTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 488);
            this.Controls.Add(this.itemBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.playButton);
            this.Controls.Add(this.pauseButton);
            this.Controls.Add(this.resumeButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.positionLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.seekBar);
            this.Controls.Add(this.infoBox);
            this.Controls.Add(this.volumeLabel);
            this.Controls.Add(this.volumeBar);
            this.Controls.Add(this.balanceLabel);
            this.Controls.Add(this.balanceBar);
            this.Controls.Add(this.graphicEqMask);
            this.Controls.Add(this.styleLabel);
            this.Controls.Add(this.styleBox);
            this.Controls.Add(this.equalizerLabel);
            this.Controls.Add(this.chorusLabel);
            this.Controls.Add(this.chorusBar);
            this.Controls.Add(this.echoLabel);
            this.Controls.Add(this.echoBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Player";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.seekBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.volumeBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chorusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.echoBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal System.Windows.Forms.TextBox itemBox;
        internal System.Windows.Forms.Button browseButton;
        internal System.Windows.Forms.Button playButton;
        internal System.Windows.Forms.Button pauseButton;
        internal System.Windows.Forms.Button resumeButton;
        internal System.Windows.Forms.Button stopButton;
        internal System.Windows.Forms.Label statusLabel;
        internal System.Windows.Forms.Label positionLabel;
        internal System.Windows.Forms.Label titleLabel;
        internal System.Windows.Forms.TrackBar seekBar;
        internal System.Windows.Forms.TextBox infoBox;
        internal System.Windows.Forms.Label volumeLabel;
        internal System.Windows.Forms.TrackBar volumeBar;
        internal System.Windows.Forms.Label balanceLabel;
        internal System.Windows.Forms.TrackBar balanceBar;
        internal Player.Masks.GraphicEqMask graphicEqMask;
        internal System.Windows.Forms.Label styleLabel;
        internal System.Windows.Forms.NumericUpDown styleBox;
        internal System.Windows.Forms.Label equalizerLabel;
        internal System.Windows.Forms.Label chorusLabel;
        internal System.Windows.Forms.TrackBar chorusBar;
        internal System.Windows.Forms.Label echoLabel;
        internal System.Windows.Forms.TrackBar echoBar;
        private System.Windows.Forms.Timer positionTimer;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
