/*
 * Mouse event source that passes the clicked ObjectSign to its subscribers.
 */
using UnityEngine;
using EduUtils.Events;

public class SignMouseEvent : GenericMouseEvent<ObjectSign> {}
