/*
 * Pairs a feedback type with an amount; MissionClass reads both fields only to log them.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionFeedBack  
{
	public  FeedBackType type;
	public float Value;
}
