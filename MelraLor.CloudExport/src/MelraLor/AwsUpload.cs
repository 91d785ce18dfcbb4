using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MelraLor
{
    /// <summary>
    /// Uploads an exported web app to cloud storage for one room and reports progress in a dialog.
    /// </summary>
    public class AwsUpload
    {
        /// <summary>
        /// The API's base address; the "url" key in the [Api] section of CloudExport.ini, next to
        /// the add-in, overrides the built-in default. It must end with "/".
        /// </summary>
        private static string apiUrl = IniFile.GetIniFileString(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "CloudExport.ini"), "Api", "url", "https://api.cloudexport.example/prod/");

        private string baseUploadUrl = apiUrl + "files/";

        /// <summary>
        /// Files are uploaded from below this folder, and the part of each path after it becomes
        /// the object key, so it must end with a backslash.
        /// </summary>
        private string filePath = CADdy.TheCADdy.HomeDirectory + "WebExport\\temp\\app\\dist\\";

        /// <summary>
        /// The whole export tree above the dist folder is deleted after the upload, whether or not
        /// the upload succeeded.
        /// </summary>
        private string deletePath = CADdy.TheCADdy.HomeDirectory + "WebExport\\temp\\";

        private DlgProgress frmProgress;

        /// <summary>
        /// Static, so it is shared by every upload running at the same time; it is reset at the
        /// start of each upload and cleared by a failed room preparation or any failed file.
        /// </summary>
        public static bool success = true;

        /// <summary>
        /// async void, so the caller returns right away and exceptions from here are not seen by
        /// the caller.
        /// </summary>
        public async void ModelUpload(string room)
        {
            success = true;

            System.Net.ServicePointManager.Expect100Continue = true;
            // Forces TLS 1.2 for every request in this process, not just for this upload.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            frmProgress = new DlgProgress();
            frmProgress.Show(new CADdyMainWindow());
            frmProgress.SetFileLabel("Cloud wird vorbereitet...");

            // The room must be prepared before files are uploaded; if this fails it returns null,
            // and the upload stops without uploading.
            string customerUrl = await AwsPrepareAsync(room);
            if (customerUrl == null)
                success = false;
            else
                await UploadFolderAsync(filePath, room);

            if (success == true)
            {
                DlgLink frmLink = new DlgLink(customerUrl);
                frmLink.Show(new CADdyMainWindow());
            }
            else
            {
                CADdy.UIManager.Error("Upload wurde gestoppt.");
            }

            frmProgress.Close();

            // delete export files after upload
            Directory.Delete(deletePath, true);
        }

        public async Task UploadFolderAsync(string folderPath, string room)
        {
            // The total bar counts files: it goes from 0 to the number of files and moves up by
            // one per successful upload.
            frmProgress.SetTotalMin(0);

            // get files from folder (and exclude not needed folders)
            var files = Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories)
                         .Where(x => !x.Contains("\\img\\") && !x.Contains("\\styles\\") && !x.Contains("start.js")).ToArray();

            frmProgress.SetTotalMax(files.Length);

            foreach (string file in files)
            {
                // save relative path
                var relative = file.Replace(filePath, "");

                // get AWS upload path
                var uploadPath = baseUploadUrl + room + "/" + relative.Replace("\\", "/");

                // Example: "dist\\models\\obj\\a.obj" becomes ".../room/a.obj" with no query
                // string, because the else branch below rebuilds the whole URL.
                uploadPath += "?mimeType=" + MimeMappings.GetMimeType(new FileInfo(file).Extension);

                // change buckets for model files in models folder
                if (!relative.Contains("models"))
                    uploadPath += "&bucketType=site";
                else
                    uploadPath = baseUploadUrl + room + "/" + relative.Replace("\\", "/").Replace("models/obj/", "");

                // generate pre-signed URL for AWS S3 bucket upload
                var s3UploadUrl = await UploadPrepare(uploadPath);

                // A null pre-signed URL from UploadPrepare is passed on as is; the put then fails
                // and the failure is reported by ModelUploadAsync.
                await ModelUploadAsync(s3UploadUrl, file);
            }
        }

        /// <summary>
        /// Returns the response text to use as the customer link, or null after showing an error.
        /// </summary>
        public async Task<string> AwsPrepareAsync(string room)
        {
            string responseContent = null;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // add api key to header
                    client.DefaultRequestHeaders.Add("RendaZo-ApiKey", "YOUR_API_KEY");

                    var response = await client.GetAsync(apiUrl + "export?room=" + room);

                    if (response.IsSuccessStatusCode)
                    {
                        responseContent = await response.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        CADdy.UIManager.Error("Fehler bei der Lambda-Antwort. Statuscode: " + response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    CADdy.UIManager.Error("Fehler beim Senden der Anfrage: " + ex.Message);
                }

                return responseContent;
            }
        }

        /// <summary>
        /// Returns the pre-signed URL with its JSON quotes trimmed, or null if the status is not a
        /// success or the API does not answer.
        /// </summary>
        public async Task<string> UploadPrepare(string uploadUrl)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("RendaZo-ApiKey", "YOUR_API_KEY");

                HttpResponseMessage response;

                try
                {
                    response = await client.PutAsync(uploadUrl, null);
                }
                catch (Exception)
                {
                    // No answer at all (the API is down or does not answer in time) counts as a
                    // refusal.
                    return null;
                }

                if (response.IsSuccessStatusCode)
                {
                    var myString = await response.Content.ReadAsStringAsync();
                    myString = myString.TrimStart('\"').TrimEnd('\"');
                    return myString;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread and polls the stream position about every millisecond until
        /// keepTracking is cleared.
        /// </summary>
        public void ProgressTracker(FileStream stream, ref bool keepTracking)
        {
            // set up file progressbar
            frmProgress.SetFileMin(0);
            frmProgress.SetFileMax(100);
            // Starts at -1 so the first percentage is always shown, 0 included.
            int lastProgressPerc = -1;

            while (keepTracking == true)
            {
                // update file progressbar
                int progressPerc = (int)Math.Round(100.0 * ((double)stream.Position / (double)stream.Length));
                // Only updates the bar when the percentage changes. Example: position 512 of 2048
                // gives 25.
                if (progressPerc != lastProgressPerc)
                    frmProgress.SetFileCurrent(progressPerc);

                lastProgressPerc = progressPerc;

                // Short sleep so the polling loop does not spin at full speed.
                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Binary types are streamed and tracked; every other type is read whole as text and sent
        /// as string content.
        /// </summary>
        public async Task ModelUploadAsync(string uploadUrl, string filePath)
        {
            bool keepTracking = true;

            using (HttpClient client = new HttpClient())
            {
                string mimeType = MimeMappings.GetMimeType(new FileInfo(filePath).Extension);
                HttpContent content = null;
                FileStream stream;

                frmProgress.SetFileLabel(filePath);

                if (mimeType.Equals("image/png") || mimeType.Equals("image/jpeg") || mimeType.Equals("application/octet-stream") || mimeType.Equals("binary/octet-stream"))
                {
                    stream = File.OpenRead(filePath);

                    content = new StreamContent(stream);

                    // track progress
                    Task.Run(() => ProgressTracker(stream, ref keepTracking));
                }
                else
                {
                    // set up file progressbar
                    frmProgress.SetFileMin(0);
                    frmProgress.SetFileMax(100);

                    content = new StringContent(File.ReadAllText(filePath), null, mimeType);
                }

                try
                {
                    var response = await client.PutAsync(uploadUrl, content);

                    if (response.IsSuccessStatusCode)
                    {
                        frmProgress.SetTotalCurrent(frmProgress.GetTotalCurrent() + 1);
                        // Fills the file bar when the file is done, since text uploads have no
                        // tracker.
                        frmProgress.SetFileCurrent(frmProgress.GetFileMax());
                    }
                    else
                    {
                        CADdy.UIManager.Error($"Fehler beim Hochladen der Datei {filePath}. Statuscode: {response.StatusCode}");
                        success = false;
                    }
                }
                catch (Exception ex)
                {
                    CADdy.UIManager.Error($"Fehler beim Senden der Anfrage für Datei {filePath}: {ex.Message}");
                    success = false;
                }

                // Lets the tracker loop end; it is set on failure as well, so the tracker never
                // spins forever.
                keepTracking = false;
                // Closes the file of a streamed upload, also when the put failed before sending it.
                content.Dispose();
            }
        }
    }
}
