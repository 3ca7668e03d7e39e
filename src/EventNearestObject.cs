/*
 * Callback signature carrying a Transform and an int index.
 */
using UnityEngine;
public delegate void EventNearestObject(Transform trans, int index);
