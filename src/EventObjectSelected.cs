/*
 * Same parameters as EventNearestObject, yet a distinct type, so instances of one cannot be
 * assigned to the other.
 */
using UnityEngine;
public delegate void EventObjectSelected(Transform trans, int index);
