/*
 * Classifies a path or URL as local or internet audio or video by matching its extension and
 * scheme against space-separated lists built from the extension settings XML, and pulls the first
 * stream link out of a playlist file or URL. The lists and the FileExtensions instance are loaded
 * on first use and kept in static fields. CheckFileType also writes the extension into
 * CurrentStreamInfo.
 */
using System;
using Player;
using System.Xml;
using System.IO;
using System.Net;

namespace Player
{
    public static class Helper
    {
        public enum FileTypeEnum
        {
            LocalAudio,
            LocalVideo,
            InternetAudioStream,
            InternetVideoStream,
            Unknown,
            InvalidFileOrDoesntExist
        }

        private static XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// Each list has the form " .mp3 .ogg " with a trailing space; the fields start null, and
        /// concatenating onto null yields the plain string.
        /// </summary>
        private static string filterAudio, filterVideo, protocols;

        private static Config.FileExtensions fileExtensions;

        public static FileTypeEnum CheckFileType(string file)
        {
            if (filterAudio == null)          
                LoadFileExtensions();

            if (string.IsNullOrEmpty(file))
                return FileTypeEnum.Unknown;

            // The trailing space makes each match cover a whole entry: ".mp3 " is found in " .mp3
            // .ogg ", while ".mp " is not.
            string fileExtension = GetFileExtension(file).ToLower()+" ";
            // Drops the leading dot but keeps the space, so ".mp3 " is stored as "mp3 ", and a
            // file with no extension stores an empty string.
            CurrentStreamInfo.Instance.FileExtension = fileExtension.Substring(1 );
            switch (fileExtension.Trim())
            {
                case ".pls":
                case ".m3u":        
                    return FileTypeEnum.InternetAudioStream;                  
                default:
                   break;

            }

            Uri uri = new Uri(file);

            // A substring test on the list, so scheme "http" matches an entry such as " .http ".
            if (protocols.Contains(uri.Scheme.ToLower()))
            {
                // These host names anywhere in the string mark a video stream before any extension
                // check.
                if (file.Contains("youtube.com") || file.Contains("goo.gl") || file.Contains("youtu.be") ||
                    file.Contains("source=youtube"))                
                    return FileTypeEnum.InternetVideoStream;
                              
                // The appended space means this is never empty; a link without an extension
                // matches a space in the audio list below and counts as an audio stream.
                if (string.IsNullOrEmpty(fileExtension))
                    return FileTypeEnum.InternetAudioStream;

                // Audio is tested before video, so an extension in both lists counts as audio.
                if (filterAudio.Contains(fileExtension))
                    return FileTypeEnum.InternetAudioStream;
                else if (filterVideo.Contains(fileExtension))
                    return FileTypeEnum.InternetVideoStream;
            }
            else
            {
                if (filterAudio.Contains(fileExtension))
                {
                    return FileTypeEnum.LocalAudio;
                }
                else if (filterVideo.Contains(fileExtension))
                {
                    return FileTypeEnum.LocalVideo;
                }
            }
            return FileTypeEnum.Unknown;
        }

        public static bool IsStartedFromWExplorer { get; set; }

        public static string GetFileExtension(string file)
        {
            return System.IO.Path.GetExtension(file);
        }

        public static bool IsSupported(string extension)
        {
            if (fileExtensions == null)
                LoadFileExtensions();

            return fileExtensions.IsSupported(extension);
        }

        public static string GetFilterForOpenDialog()
        {
            if (fileExtensions == null)
                LoadFileExtensions(); 

            return fileExtensions.GetFilter();
        }

        private static void LoadFileExtensions()
        {
            fileExtensions = new Config.FileExtensions();
            // This load sits outside any try, so a missing or malformed file throws here, after
            // fileExtensions has already been set.
            xmlDocument.Load(Config.Paths.UserFolder+ "\\FileExtensions.xml");

            try
            {
                // GetAllExtensions must come first in each block because it sets the node that
                // XmlExtensions returns; each section has its own try, so a failure in one leaves
                // the others loaded.
                Int32 count = fileExtensions.GetAllExtensions(Config.FileExtensions.DataType.audio);
                if (count > 0)
                {
                    foreach (XmlNode node in fileExtensions.XmlExtensions)
                    {
                        string s = node.FirstChild.Name;
                        // Every "xx" is removed from the first child's name, so "xx3gp" adds "
                        // .3gp"; protocol entries get the same leading dot.
                        string ext = s.Replace("xx", string.Empty);
                        filterAudio = filterAudio + " ." + ext;
                    }
                    filterAudio = filterAudio + " ";
                }
            }
            catch
            { }


            try
            {
                Int32 count = fileExtensions.GetAllExtensions(Config.FileExtensions.DataType.video);
                if (count > 0)
                {
                    foreach (XmlNode node in fileExtensions.XmlExtensions)
                    {
                        string s = node.FirstChild.Name;
                        string ext = s.Replace("xx", string.Empty);
                        filterVideo = filterVideo + " ." + ext;
                    }
                    filterVideo = filterVideo + " ";
                }
            }
            catch
            { }          
           

            try
            {
                Int32 count = fileExtensions.GetAllExtensions(Config.FileExtensions.DataType.protocols);
                if (count > 0)
                {
                    foreach (XmlNode node in fileExtensions.XmlExtensions)
                    {
                        string s = node.FirstChild.Name;
                        string ext = s.Replace("xx", string.Empty);
                        protocols = protocols + " ." + ext;
                    }
                    protocols = protocols + " ";
                }
            }
            catch
            { }         
        }

        public static string GetURLFromPls(string plsFile)
        {
            string file = string.Empty;
            Boolean foundLink = false;
            string[] lines;
            if(System.IO.File.Exists(plsFile))
            {
                foreach (string line in System.IO.File.ReadAllLines(plsFile))
                {
                    if (!foundLink && line.Contains("http://"))
                    {
                        Int32 pos = line.IndexOf("http");
                        file = line.Substring(pos, line.Length - pos);
                        foundLink = true;
                    }
                }
            }
            else
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(plsFile);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string content = reader.ReadToEnd();
                            // Empty lines are dropped, and both "\n" and "\r\n" line endings
                            // split.
                            lines = content.Split(new[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                }

                foreach (string line in lines)
                {
                    if (!foundLink && line.Contains("http://"))
                    {
                        Int32 pos = line.IndexOf("http");
                        file = line.Substring(pos, line.Length - pos);
                        foundLink = true;
                    }
                }
            }

            if (foundLink)
            {
                return file;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
