// Stands in for UnityEngine.Networking.UnityWebRequest and UnityEngine.WWW: the answer for
// https://HOST/PATH is the file EngineHost.ServerRoot/HOST/PATH; no file = offline. No network is used.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // The body for url, or null when the stand-in server has no such file.
        internal static byte[] ReadServerFile(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                return null;
            }
            string path = Path.Combine(ServerRoot, uri.Host, uri.AbsolutePath.TrimStart('/'));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }

    public class WWW : CustomYieldInstruction
    {
        private readonly byte[] m_bytes;
        private readonly int m_doneFrame;

        public WWW(string url)
        {
            m_bytes = EngineHost.ReadServerFile(url);
            m_doneFrame = Time.frameCount + 1;
        }

        public bool isDone
        {
            get { return Time.frameCount >= m_doneFrame; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_data;

        public string text
        {
            get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation()
        {
        }
    }

    public class UnityWebRequest : IDisposable
    {
        private UnityWebRequestAsyncOperation m_operation;
        private bool m_failed;

        public UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public bool isDone
        {
            get { return m_operation != null && m_operation.isDone; }
        }

        public bool isNetworkError
        {
            get { return isDone && m_failed; }
        }

        public string error
        {
            // Always this fixed message in this stub, whereas Unity reports the actual failure
            // from its transport layer.
            get { return isNetworkError ? "offline: no server file for this address" : null; }
        }

        // The answer arrives on the next frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_operation = new UnityWebRequestAsyncOperation();
            m_operation.m_onDone = () =>
            {
                byte[] body = EngineHost.ReadServerFile(url);
                m_failed = body == null;
                if (downloadHandler != null)
                {
                    downloadHandler.m_data = body;
                }
            };
            return m_operation;
        }

        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>
        /// Does nothing in this stub, while Unity's Dispose releases the request's native resources
        /// along with its download and upload handlers.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
