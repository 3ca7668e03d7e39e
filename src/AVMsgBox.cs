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
