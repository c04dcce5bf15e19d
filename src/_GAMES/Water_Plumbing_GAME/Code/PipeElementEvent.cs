/*
 * Mouse event component that reports its PipeElement as the click target.
 */
using EduUtils.Events;
using UnityEngine;
using EduUtils.GameUtil;

public class PipeElementEvent : GenericMouseEvent<PipeElement>  { 
   
}
