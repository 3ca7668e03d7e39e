/*
 * Builds and sends a request to a server script. Key/value pairs collected through AddKeyValue are
 * joined into a query string. For a POST, that string passes through AVUtility.Md5Sum to form the
 * query, and the pairs also go as form fields. PerformRequest is a coroutine that waits on a WWW
 * download, records its error and logs the response. Callers read DidErrorOccur and Error after it
 * finishes.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace DalvaTra
{
    public class AVPHPRequest
    {
        private string m_BaseURL = null;
        private string m_Response = null;
        private string m_Error = null;

        private bool m_Downloading = false;
        private Dictionary<string,string> m_KeyValues = new Dictionary<string, string>();
        public WWW DownloadData = null;
        
        public AVPHPRequest( string baseURL )
        {
            m_BaseURL = baseURL;
        }

        /// <summary>
        /// The function name travels as the "_f" pair, so it appears among the other pairs in both
        /// the query string and the form.
        /// </summary>
        public AVPHPRequest( string baseURL, string functionName )
        {
            m_BaseURL = baseURL;
            AddKeyValue( "_f", functionName );
        }

        /// <summary>
        /// Also reports an error when no download has started yet, and in that case overwrites
        /// Error with a fixed message.
        /// </summary>
        public bool DidErrorOccur
        {
            get
            {
                if ( DownloadData == null )
                {
                    m_Error = "Download data was null";
                    return true;
                }
                return !string.IsNullOrEmpty( m_Error );
            }
        }

        public string Error
        {
            get { return m_Error; }
        }

        public void AddKeyValue( string key, string value )
        {
            AVDebug.LogNetworkAction( "Adding key value to php request: "+key+" / "+value );
            // Dictionary.Add throws on a duplicate key, so each key can be added only once per
            // request.
            m_KeyValues.Add( key, value );
        }

        public IEnumerator PerformRequest( bool post )
        {
            // A second call while a download is pending returns at once without sending anything;
            // it does not wait for the first.
            if ( m_Downloading )
                yield break;

            m_Downloading = true;

            if ( post )
            {
                DownloadData = new WWW( m_BaseURL + "?" + AVUtility.Md5Sum(ConstructGetData()), ConstructPostData() );
            } else {
                DownloadData = new WWW( m_BaseURL + "?" + ConstructGetData());
            }
            yield return DownloadData;

            m_Downloading = false;

            if ( DownloadData != null )
            {
                m_Error = DownloadData.error;
            }

            if ( !DidErrorOccur && DownloadData != null )
            {
                AVDebug.LogNetworkAction( "AVPHPRequest.PerformRequest Response: " + DownloadData.text );
            }
            else
            {
                AVDebug.LogNetworkAction( "AVPHPRequest.PerformRequest Error: "+ Error, true );
            }
        }


        private WWWForm ConstructPostData()
        {
            WWWForm newForm = new WWWForm();

            foreach( string key in m_KeyValues.Keys )
            {
                newForm.AddField( key, m_KeyValues[key]);
            }

            return newForm;
        }

        /// <summary>
        /// Example: the pairs _f=user/pushToken and t=abc give "_f=user/pushToken&amp;t=abc";
        /// values are appended exactly as given.
        /// </summary>
        private string ConstructGetData()
        {
            StringBuilder finalString = new StringBuilder();

            foreach( string key in m_KeyValues.Keys )
            {
                if ( finalString.Length > 0 )
                    finalString.Append( "&" );

                finalString.Append( key );
                finalString.Append( "=" );
                finalString.Append(m_KeyValues[key]);
            }

            Debug.Log("STRING DATA " + finalString.ToString());
            return finalString.ToString();
        }
    }
}
