/*
 * Uploads a local file to an HTTP URL with PUT and returns the server's response body as text.
 * Each public overload creates the request, optionally adds a session cookie or user credentials,
 * streams the file in chunks without buffering the whole body, and then reads the response. The
 * upload step must finish and close the request stream before GetResponse is called. Progress is
 * reported through UploadProgressChanged as a whole percentage after each chunk.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    public class HttpUploadHelper
    {
        #region Events

        public event ProgressChangedEventHandler UploadProgressChanged;

        #endregion

        #region Helper Members

        /// <summary>
        /// Adds no authentication; the server has to accept the PUT as it is.
        /// </summary>
        public string UploadFile(Uri destinationUrl, string source)
        {
            var request = (HttpWebRequest) WebRequest.Create(destinationUrl);
            UploadFile(source, request);

            return GetResponse(request);
        }

        public string UploadFile(Uri destinationUrl, string source, string sessionCookie)
        {
            var request = (HttpWebRequest) WebRequest.Create(destinationUrl);
            // The cookie string goes into the Cookie header unchanged, so it must already be in
            // header form such as name=value.
            request.Headers.Add(HttpRequestHeader.Cookie, sessionCookie);
            UploadFile(source, request);

            return GetResponse(request);
        }

        public string UploadFile(Uri destinationUrl, string source, string username, SecureString password)
        {
            var request = (HttpWebRequest) WebRequest.Create(destinationUrl);
            // A null password becomes a null credential password, and the header then encodes the
            // username followed by a colon only.
            string plainPassword = password == null ? null : CommonUtil.ConvertSecureStringToString(password);
            request.Credentials = new NetworkCredential(
                username, 
                plainPassword);
            // The first request carries the credentials itself, since an unbuffered body cannot be resent.
            request.Headers.Add(HttpRequestHeader.Authorization,
                "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + plainPassword)));
            UploadFile(source, request);

            return GetResponse(request);
        }

        private void UploadFile(string source, HttpWebRequest request)
        {
            request.Method = "PUT";
            request.AllowWriteStreamBuffering = false;  // to avoid OutOfMemory exception because of writing the whole file in the memory
            // PreAuthenticate sends credentials with later requests once the server has accepted them,
            // so that an unbuffered body need not be sent twice.
            request.PreAuthenticate = true;
            // No timeout applies while the body is written, since a large file can take longer
            // than any fixed limit; GetResponse sets a finite timeout afterward.
            request.Timeout = -1;

            FileStream fileStream = new FileStream(source, FileMode.Open, FileAccess.Read);
            long fileSize = fileStream.Length;
            request.ContentType = "application/octet-stream";
            // With buffering off the length is sent ahead of the body, so ContentLength must equal
            // the number of bytes actually written.
            request.ContentLength = fileSize;

            Stream requestStream = request.GetRequestStream();

            long total = 0;
            int bufferSize = 4194304; // 4MB

            try
            {
                // For files under 4 MB the buffer matches the file size. An empty file gives a
                // zero-length buffer: Read returns 0 at once, the loop never runs, and the
                // division by fileSize is never reached.
                var buffer = new byte[Math.Min(bufferSize, fileStream.Length)];
                int readSize;
                while ((readSize = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    requestStream.Write(buffer, 0, readSize);
                    total += readSize;

                    // The percentage is cumulative bytes over file size; for example, a 10 MB file
                    // read in 4, 4 and 2 MB chunks reports 40, 80 and 100.
                    OnUploadProgressChanged(new ProgressChangedEventArgs((int) ((total*100)/fileSize), null));
                }
            }
            finally
            {
                // Both streams are closed even when a write throws; closing the request stream
                // completes the body before the response is requested.
                fileStream.Close();
                requestStream.Close();
            }
        }

        private static string GetResponse(HttpWebRequest request)
        {
            string response = null;
            // Replaces the infinite timeout used for the upload with the configured web operation
            // timeout, which then covers waiting for and reading the response.
            request.Timeout = SettingsManager.WebOperationTimeoutMs;
            var webResponse = request.GetResponse();

            var streamReader = new StreamReader(webResponse.GetResponseStream());
            try
            {
                response = streamReader.ReadToEnd();
            }
            finally
            {
                webResponse.Close();
                streamReader.Close();               
            }

            return response;
        }

        protected virtual void OnUploadProgressChanged(ProgressChangedEventArgs e)
        {
            // Skipped when no handler is subscribed; derived classes can override this method to
            // intercept progress.
            if (UploadProgressChanged != null)
                UploadProgressChanged(this, e);
        }

        #endregion
    }
}
