/*
 * Loads the user's extension settings XML and answers queries about it: entry counts per section,
 * a lookup for one extension, the filter string for an open-file dialog and a support check.
 * GetAllExtensions and GetExtension both store the node they select in a shared field that
 * XmlExtensions exposes, so a caller must read XmlExtensions right after GetAllExtensions.
 * GetFilter and IsSupported work from two semicolon lists that BuildExtensionList derives from the
 * audio and video sections.
 */
using System;
using System.Linq;
using System.Xml;

namespace Player.Config
{
    public class FileExtensions
    {
        /// <summary>
        /// Types of data
        /// </summary>
        public enum DataType
        {
	        audio,
            video,
            radio,
	        protocols
        }

        #region Fields

        private XmlNode xmlExtensions;
        private XmlNode xmlAssociations;
        private XmlDocument xmlDocument = new XmlDocument();

        private string documentPath;
        private string audioExtensions;
        private string videoExtensions;

        #endregion

        #region Props

        public XmlNode XmlExtensions { get { return this.xmlExtensions; } }
        public XmlNode XmlAssociations { get { return this.xmlAssociations; } }

        #endregion

        public FileExtensions()
        { 
            try
            {
                documentPath = Paths.UserFolder + "FileExtensions.xml";
                xmlDocument.Load(documentPath);
            }
            catch
            {
                // Reading fails when the file is missing or malformed; the empty root put in its
                // place makes later lookups give 0, empty strings or false.
                xmlDocument.LoadXml("<fileextension></fileextension>");
            }                  
        }
        
        public Int32 GetAllExtensions(DataType type)
        {
            // type.ToString() gives the member name, so DataType.video selects
            // "fileextension/video"; ChildNodes counts every child node, comments included.
            xmlExtensions = xmlDocument.SelectSingleNode("fileextension/" + type.ToString());
            if (xmlExtensions != null)
            {
                return xmlExtensions.ChildNodes.Count;
            }            

            return 0;
        }  

        /// <summary>
        /// Searches the audio, then video, then radio sections for an element with the given name
        /// under "extension", and returns its text joined by ";" to the text of its next sibling;
        /// the first section that matches wins, and String.Empty means no match.
        /// </summary>
        public String GetExtension(String extension)
        {
            xmlExtensions = xmlDocument.SelectSingleNode("fileextension/audio/extension/" + extension);

            if (xmlExtensions != null)
            {
                return xmlExtensions.InnerText + ";" + xmlExtensions.NextSibling.InnerText;
            }

            xmlExtensions = xmlDocument.SelectSingleNode("fileextension/video/extension/" + extension);

            if (xmlExtensions != null)
            {
                return xmlExtensions.InnerText + ";" + xmlExtensions.NextSibling.InnerText;
            }

            xmlExtensions = xmlDocument.SelectSingleNode("fileextension/radio/extension/" + extension);

            if (xmlExtensions != null)
            {
                return xmlExtensions.InnerText + ";" + xmlExtensions.NextSibling.InnerText;
            }

            return String.Empty;
        }

        public string GetFilter()
        {
            String output, audio, video, sum, all;

            BuildExtensionList();
            // Each pair is a description and a pattern separated by "|"; with audio "*.mp3;*.ogg;"
            // the first pair is "Audio files (*.mp3;*.ogg;)|*.mp3;*.ogg;|".
            audio = "Audio files (" + audioExtensions + ")|" + audioExtensions + "|";
            video = "Video files (" + videoExtensions + ")|" + videoExtensions + "|";

            sum = "All supported files (" + audioExtensions + videoExtensions + ")|" + audioExtensions + videoExtensions + "|"; 
            all = "All files (*.*)|*.*";
            
            output = audio + video + sum + all;
            return output;
        }

        public bool IsSupported(string ext)
        {
            // Builds the lists only on the first call, while GetFilter rebuilds them on every
            // call.
            if (audioExtensions == null)
                BuildExtensionList();

            if (string.IsNullOrEmpty(ext) || ext.Length < 2)
                return false;

            // The appended ";" anchors the end, so ".mp3" becomes ".mp3;" and matches inside
            // "*.mp3;", while ".mp" does not.
            bool a = audioExtensions.Contains((ext.ToLower()+";"));
            bool b = videoExtensions.Contains((ext.ToLower()+";"));

            if (a || b)
                return true;
            else
                return false;
        }

        private void BuildExtensionList()
        {
            this.audioExtensions = String.Empty;
            this.videoExtensions = String.Empty;
            // SelectNodes answers an empty list, not null, where the file lacks a section.
            XmlNodeList nodes = xmlDocument.SelectNodes("fileextension/audio/*");
            foreach (XmlNode node in nodes)
            {
                // Uses the name of each entry's first child with every "xx" removed, so a child
                // named "xx3gp" adds "*.3gp;".
                audioExtensions = audioExtensions + "*." + node.FirstChild.Name.Replace("xx", String.Empty) + ";";
            }

            nodes = xmlDocument.SelectNodes("fileextension/video/*");
            foreach (XmlNode node in nodes)
            {
                videoExtensions = videoExtensions + "*." + node.FirstChild.Name.Replace("xx", String.Empty) + ";";
            }           
        }
    }
}
