/*
 * Registers the device's push token with the game server and records what was sent in PlayerPrefs.
 * A token arrives through OnPushNotificationIDRecieved, which starts InitializeUserToken.
 * Initialize also starts it when RequiresResend finds that the stored token, user id or version
 * differs from the current fields. Registration first removes any previously registered token. It
 * then posts the token, platform code, UTC offset hours, version and user id, and saves them on
 * success. Instance creates a GameObject to host the component when none is assigned.
 */
using UnityEngine;
using System.Collections;

namespace DalvaTra
{
    public class AVPushNotificationManager : MonoBehaviour {
        private static AVPushNotificationManager _Instance = null;
        /// <summary>
        /// Creates a new GameObject with the component on first access; unlike BMXResourceManager,
        /// it does not search the scene first.
        /// </summary>
        public static AVPushNotificationManager Instance
        {
            get
            {
                if ( _Instance == null )
                {
                    _Instance = new GameObject().AddComponent<AVPushNotificationManager>();
                    _Instance.gameObject.name = "AVPushNotificationManager";
                }
                return _Instance;
            }
        }

        private const string LocalNotificationTitle = "Open";
        private static string LocalNotificationText = "BMX TIME";
        private const string LocalNotificationSound = "objective_complete_short.mp3";
        /// <summary>
        /// Platform codes sent as "p"; GetCurrentPlatformParameter returns only the Android one.
        /// </summary>
        private const string KEY_PLATFORM_IOS = "I";
        private const string KEY_PLATFORM_ANDROID = "D";
        /// <summary>
        /// PlayerPrefs keys recording the last successful registration; KEY_VERSION_SAVE also marks
        /// that some token was registered before.
        /// </summary>
        private const string KEY_VERSION_SAVE = "push_versionKey";
        private const string KEY_TOKEN         = "push_token";
        private const string UID = "user_id_push";
        private const string VERSION = "version_number_push";

        private bool m_InitializingToken = false;

        private string m_PushToken = string.Empty;
        private string m_Version = string.Empty;
        private string m_Uid = string.Empty;

        public void OnApplicationFocus( bool focus )
        {
            if ( !focus )
            {

            }

        }
        

        private void Update()
        {
        }

        public void IPhoneInitialize()
        {
        }

        public void Initialize()
        {
            try {
                // Exceptions from the Android plugin call are swallowed so the resend check below
                // still runs, for example where the plugin is absent.
                AVAndroidInterface.PushNotifications.Initialize();
            } catch( System.Exception )
            {
            }

            if ( RequiresResend() )
                StartCoroutine( InitializeUserToken() );
        }

        public void Start()
        {
        }

        public void ExternalInitialize( string uid, string version )
        {
        }

        private IEnumerator InitializeUserToken()
        {
            // Without a token there is nothing to register; OnPushNotificationIDRecieved starts
            // this again once one arrives.
            if ( string.IsNullOrEmpty( m_PushToken ) )
                yield break;
            
            // Blocks overlapping registrations. A request error clears the flag, so a later attempt
            // sends again.
            if ( !m_InitializingToken )
            {
                m_InitializingToken = true;

                //First detach user token for the current account...
                if ( HasPreviousToken() )
                {
                    // Waits for the removal to finish; a failed removal is only logged, and
                    // registration goes on.
                    yield return StartCoroutine( RemovePreviousToken() );
                }
                
                AVPHPRequest request = new AVPHPRequest( "https://api.gameserver.example/api", "user/pushToken");
                request.AddKeyValue( "t", GetCurrentUserPushToken() );
                request.AddKeyValue( "p", GetCurrentPlatformParameter() );
                request.AddKeyValue( "c", GetCurrentTimezoneOffset() );
                
                request.AddKeyValue( "v", m_Version );
                request.AddKeyValue( "u", m_Uid );
                // As a POST, the query carries the hash and these pairs go as form fields.
                yield return StartCoroutine( request.PerformRequest( true ) );

                if ( request.DidErrorOccur )
                {
                    m_InitializingToken = false;
                    yield break;
                }

                // Saved only after success, so a failed attempt leaves RequiresResend true for the
                // next Initialize.
                SaveVersionKey();

                m_InitializingToken = false;
            }
        }

        private IEnumerator RemovePreviousToken()
        {
            AVPHPRequest request = new AVPHPRequest( "https://api.gameserver.example/api", "user/removePushToken");
            // Sends the token stored by the last successful registration, not the current one.
            request.AddKeyValue( "t", PlayerPrefs.GetString( KEY_TOKEN ) );
            yield return request.PerformRequest( true );

            if ( request.DidErrorOccur )
            {
                AVDebug.LogNetworkAction( "AVPushNotificationManager._RemovePreviousToken Error Occured: " + request.Error, true );
                yield break;
            }
        }

        public void OnPushNotificationIDRecieved( string PushNotificationID )
        {
            m_PushToken = PushNotificationID;
            // Starts registration even when the token matches the stored one, because
            // RequiresResend is not consulted on this path.
            StartCoroutine( InitializeUserToken() );
        }

        public void CheckForToken()
        {
            // Asks the Android plugin again only while no token has been received.
            if ( m_PushToken == null || m_PushToken.Length <= 0 )
                AVAndroidInterface.PushNotifications.Initialize();
        }

        private void OnIOSPushNotificationTokenRecieved()
        {
            Initialize();
        }

        private void CheckForNewIOSPushToken()
        { 
        }

        private string GetCurrentTimezoneOffset()
        {
            // Whole hours only: a UTC+5:30 zone sends "5", and UTC-8 sends "-8".
            return System.TimeZone.CurrentTimeZone.GetUtcOffset( System.DateTime.Now ).Hours.ToString();
        }

        public string GetCurrentUserPushToken()
        {
            return m_PushToken;
        }

        private string GetCurrentPlatformParameter()
        {
            //Assume android for default.
            return KEY_PLATFORM_ANDROID;
        }

        /// <summary>
        /// When a person is removing there previous token, we have to verify that they have been previously in any created state..
        /// </summary>
        private bool HasPreviousToken()
        {
            // The "null" default means the key was never written; SaveVersionKey writes it on
            // success.
            return PlayerPrefs.GetString( KEY_VERSION_SAVE, "null" ) != "null" ;
        }

        /// <summary>
        /// Example: stored token "x" and current token "y" give true. An empty uid or version is
        /// never compared, so blank fields cannot force a resend.
        /// </summary>
        private bool RequiresResend()
        {
            return PlayerPrefs.GetString( KEY_TOKEN ) != m_PushToken || 
                    ( PlayerPrefs.GetString( UID ) != m_Uid && m_Uid != string.Empty ) ||
                    ( PlayerPrefs.GetString( VERSION ) != m_Version && m_Version != string.Empty );
        }

        private void SaveVersionKey()
        {
            PlayerPrefs.SetString( KEY_VERSION_SAVE, CurrentBundleVersion.version );
            PlayerPrefs.SetString( KEY_TOKEN, m_PushToken );
            
            // Empty fields are not written, so any previously stored value stays in place.
            if ( m_Version != string.Empty )
                PlayerPrefs.SetString( VERSION, m_Version );

            if ( m_Uid != string.Empty )
                PlayerPrefs.SetString( UID, m_Uid );

            PlayerPrefs.Save();
        }
    }

    
}
