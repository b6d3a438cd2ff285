/*
 * Downloads a page, splits its text at angle brackets into trimmed lowercase tokens, and takes the
 * token between two fixed marker tokens as the published version. An update is reported when that
 * version is non-empty and differs from the file version of the running assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using App.Text;

namespace App
{
    public static class UpdateChecker
    {
        public static bool IsUpdateAvailable()
        {
            // The variable points the check at another page, such as one served on this machine.
            string url = Environment.GetEnvironmentVariable("VERSION_EXPLORER_UPDATE_URL");
            string remoteVersion = extractVersionNumber(convertHtmlToTextList(downloadInformationFile(string.IsNullOrWhiteSpace(url) ? StringTable.GetText630() : url)));
            // Any difference counts, even an older remote version. A failed download gives an
            // empty string and so returns false.
            return (!string.IsNullOrWhiteSpace(remoteVersion) && remoteVersion != thisAppVersion());
        }

        private static string downloadInformationFile(string url)
        {
            string returnValue = string.Empty;
            try
            {
                // Network and HTTP errors are swallowed, and a status other than OK also gives an
                // empty string.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = StringTable.GetText509();
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream receiveStream = response.GetResponseStream();
                        StreamReader readStream = null;
                        // With no charset, StreamReader uses UTF-8 and detects a byte order mark.
                        if (response.CharacterSet == null)
                        {
                            readStream = new StreamReader(receiveStream);
                        }
                        else
                        {
                            readStream = new StreamReader(receiveStream, Encoding.GetEncoding(response.CharacterSet));
                        }
                        returnValue = readStream.ReadToEnd();
                        response.Close();
                        readStream.Close();
                        receiveStream.Close();
                    }
                }
            }
            catch { }
            return returnValue;
        }

        private static List<string> convertHtmlToTextList(string content)
        {
            // "<b>1.2</b>" splits into "", "b", "1.2", "/b", ""; blanks are dropped, so the tokens
            // are "b", "1.2", "/b".
            string[] contentList = content.Split(new char[] { '<', '>' });
            List<string> outputList = new List<string>();
            foreach (string line in contentList)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    outputList.Add(line.Trim().ToLower());
                }
            }
            return outputList;
        }

        private static string extractVersionNumber(List<string> contentList)
        {
            for (int i = 0; i < contentList.Count; i++)
            {
                // The first token that has the opening marker at i and the closing marker at i + 2
                // wins, and the token between them is returned.
                if ((contentList[i] == StringTable.GetText57()) && (i + 2 < contentList.Count) && (contentList[i + 2] == StringTable.GetText631()))
                {
                    return contentList[i + 1];
                }
            }
            return string.Empty;
        }

        private static string thisAppVersion()
        {
            // The result is compared as an exact string with the lowercased remote token.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }
    }
}
