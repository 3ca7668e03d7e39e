using UnityEngine;

public delegate void AVMsgBoxHandler(AVMsgBoxResponse response);

public enum AVMsgBoxResponse
{
    YES,
    NO,
    OK
}

// Type of msg box
public enum AVMsgBoxType
{
    YES_NO,
    OK,
    ADVERT,
    RATE
}

public enum AVScaleType
{
    Width,
    Height,
    Both,
    NoScale
}

/// <summary>
/// The game's dialog: a title, a message, Yes/No or OK buttons and one optional icon. Only one
/// dialog is open at a time; a press closes it before the answer reaches the handler, so the
/// handler may open the next one.
/// </summary>
public class AVMsgBox : MonoBehaviour
{
    public tk2dTextMesh Title;
    public tk2dTextMesh Message;

    public tk2dUIItem YesButton;
    public tk2dUIItem NoButton;
    public tk2dUIItem OkButton;

    public GameObject GemIcon;
    public GameObject CoinIcon;
    public GameObject RateIcon;
    public GameObject PrincessesIcon;

    private static AVMsgBox s_Instance;

    private AVMsgBoxHandler m_Handler;
    private bool m_Showing;

    private void Awake()
    {
        s_Instance = this;
    }

    /// <summary>
    /// The dialog waits hidden until the first Show.
    /// </summary>
    private void Start()
    {
        YesButton.OnClick += () => Answer(AVMsgBoxResponse.YES);
        NoButton.OnClick += () => Answer(AVMsgBoxResponse.NO);
        OkButton.OnClick += () => Answer(AVMsgBoxResponse.OK);

        if (!m_Showing)
        {
            gameObject.SetActive(false);
        }
    }

    public static bool IsShowingDialog()
    {
        return s_Instance != null && s_Instance.m_Showing;
    }

    public static void Show(string title, string message, AVMsgBoxType type)
    {
        Show(title, message, type, null, AVIconType.NONE);
    }

    /// <summary>
    /// Ignored while another dialog is open. YES_NO, ADVERT and RATE ask Yes/No; OK shows OK.
    /// </summary>
    public static void Show(string title, string message, AVMsgBoxType type, AVMsgBoxHandler handler, AVIconType icon)
    {
        if (s_Instance == null || s_Instance.m_Showing)
        {
            return;
        }
        s_Instance.Open(title, message, type, handler, icon);
    }

    private void Open(string title, string message, AVMsgBoxType type, AVMsgBoxHandler handler, AVIconType icon)
    {
        Title.text = title;
        Message.text = message;

        bool question = type != AVMsgBoxType.OK;
        YesButton.gameObject.SetActive(question);
        NoButton.gameObject.SetActive(question);
        OkButton.gameObject.SetActive(!question);

        GemIcon.SetActive(icon == AVIconType.GEM);
        CoinIcon.SetActive(icon == AVIconType.COIN);
        RateIcon.SetActive(icon == AVIconType.RATE);
        PrincessesIcon.SetActive(icon == AVIconType.PRINCESSES);

        m_Handler = handler;
        m_Showing = true;
        gameObject.SetActive(true);
    }

    private void Answer(AVMsgBoxResponse response)
    {
        if (!m_Showing)
        {
            return;
        }
        AVMsgBoxHandler handler = m_Handler;
        m_Handler = null;
        m_Showing = false;
        gameObject.SetActive(false);

        if (handler != null)
        {
            handler(response);
        }
    }
}
