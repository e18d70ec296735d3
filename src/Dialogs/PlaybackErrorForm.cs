/*
 * Shows a small error dialog after playback fails and, on load, fills a hidden details box with
 * diagnostics about the current stream. The load handler reads the filter names from
 * CurrentStreamInfo to pick the error text, then appends the full MediaInfo report for the file.
 * The constructor opens the window collapsed to 135 pixels with the details box hidden, and More
 * info toggles between that and 345 pixels. Any exception while loading is swallowed, so the
 * dialog still opens with whatever text was set before the failure.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Player;
using Player.MetaData;

namespace Player.Dialogs
{
    public partial class PlaybackErrorForm : Form
    {
        private string fileDetails;

        #region Window Management

        public PlaybackErrorForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedToolWindow;            
            // Collapsed height that hides the details box; moreInfo_Click's 140 threshold relies
            // on this staying below 140.
            this.Height = 135;
            advancedDetails.Visible = false;
        }

        #endregion
        #region Event Handlers

        private void PlaybackErrorForm_Load(object sender, EventArgs e)
        {
            try
            {
                StringBuilder advancedErrorInfo = new StringBuilder();
                advancedErrorInfo.Append("Graph filters loaded:");
                advancedErrorInfo.Append(System.Environment.NewLine);
                // Starts true and flips to false once any filter name contains "splitter" in any
                // case. For example, a list with one name containing "Splitter" gives the decode
                // message, while a list with no such name gives the splitter message.
                bool isSplitterError = true;
                //append additional debugging information 
                if (CurrentStreamInfo.Instance.FilterGraph != null)
                {
                    if (CurrentStreamInfo.Instance.FilterGraph.Count > 0)
                    {
                        foreach (String filter in CurrentStreamInfo.Instance.FilterGraph)
                        {
                            advancedErrorInfo.Append(filter);
                            advancedErrorInfo.Append(System.Environment.NewLine);
                            if (filter.ToLower().Contains("splitter"))
                            {
                                isSplitterError = false;
                            }
                        }
                        if (isSplitterError)
                        {
                            errorDescription.Text = "DShow splitter error!";
                        }
                        else
                        {
                            errorDescription.Text = "Unable to decode stream!";
                        }
                        advancedErrorInfo.Append(System.Environment.NewLine);
                    }
                    else
                    {
                        // An empty filter list means no graph was built, so the text depends only
                        // on whether the stream was flagged as a YouTube link.
                        if (CurrentStreamInfo.Instance.IsYoutubeLink)
                        {
                            errorDescription.Text = "Error! Metal Player cannot play this Youtube URL or this video is protected by copyright!";
                        }
                        else
                        {
                            errorDescription.Text = "Could not build Filter Graph for this file! " + "A filter or decoder is missing.";
                        }
                        advancedErrorInfo.Append("Source filter error - Filter Graph was not initialized.");
                        advancedErrorInfo.Append(System.Environment.NewLine);
                        advancedErrorInfo.Append(System.Environment.NewLine);
                    }
                    // The box is only written here when FilterGraph is non-null; with a null graph
                    // it holds nothing but the MediaInfo report appended below.
                    advancedDetails.Text = advancedErrorInfo.ToString();
                }
                //append more file information
                MediaInfo.Instance.Open(CurrentStreamInfo.Instance.FilePath);
                // "Complete" set to "1" asks MediaInfo for its full report instead of the short
                // one.
                MediaInfo.Instance.Option("Complete", "1");
                fileDetails = MediaInfo.Instance.Inform();
                // Closed straight after Inform so the file is not held open by the MediaInfo
                // singleton.
                MediaInfo.Instance.Close();

                //display it
                advancedDetails.Text += fileDetails;
            }
            catch {}
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void moreInfo_Click(object sender, EventArgs e)
        {
            
            // 140 lies between the collapsed 135 and the expanded 345, so any height below it
            // counts as collapsed.
            if (this.Height < 140)
            {
                this.Height = 345;
                advancedDetails.Visible = true;
            }
            else
            {
                this.Height = 135;
                advancedDetails.Visible = false;
            }
        }

        #endregion
    }
}
