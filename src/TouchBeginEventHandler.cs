/*
 * Event signatures for buttons and touch input. Five touch delegates take a sender and a Touch,
 * while the swipe one takes a Swipe.SwipeDirection instead.
 */
using System;
using UnityEngine;

public delegate void BtnEventHandle(object sender, EventArgs e);

public delegate void TouchTapEventHandler(object sender, Touch t);
public delegate void TouchBeginEventHandler(object sender, Touch t);
public delegate void TouchEndedEventHandler(object sender, Touch t);
public delegate void TouchMovedEventHandler(object sender, Touch t);
public delegate void TouchDoubleTapEventHandler(object sender, Touch t);
public delegate void TouchSwipeEventHandler(object sender, Swipe.SwipeDirection s);
