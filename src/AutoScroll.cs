/*
 * Scrolls a tk2d scrollable area back and forth through evenly spaced sections on a timer, easing
 * each move. Every TimeBetweenScrolls seconds, Update steps CurrentScrollSection one place,
 * bouncing between 0 and NumberOfScrollSections. It then lerps from the last position to
 * section/NumberOfScrollSections over TimeToScroll seconds. A user scroll restarts the wait, takes
 * the touched position as the start of the next move and ends any move in progress.
 */
using UnityEngine;

public class AutoScroll : MonoBehaviour 
{
	public tk2dUIScrollableArea scrollView;
	public int NumberOfScrollSections;
	public float TimeToScroll;
	public float TimeBetweenScrolls;
	private int CurrentScrollSection;
	private float timeSinceScroll;
	private int scrollPlus = 1;
	void Start()
	{
		scrollView.SetScrollPercentWithoutEvent(0);
		scrollView.OnScroll += ScrollView_OnScroll;
		timeSinceScroll = Time.time;
	}
	
	void ScrollView_OnScroll(tk2dUIScrollableArea obj)
	{
		timeSinceScroll = Time.time;
		scrollTo = obj.Value;
		prevScrollSection = scrollTo;
		scrollTime = 1f;
	}
	private int scrollSection;
	private float prevScrollSection;
	private float scrollTo;
	private float scrollTime;
	void Update()
	{
		if(Time.time - timeSinceScroll >= TimeBetweenScrolls)
		{
			timeSinceScroll = Time.time;
			prevScrollSection = scrollTo;
			CurrentScrollSection += scrollPlus;
			// The direction flips at each end, so with 3 sections the target runs 1, 2, 3, 2, 1,
			// 0, 1 and so on.
			if(CurrentScrollSection == NumberOfScrollSections)
			{
				scrollPlus = -1;
			}
			else if(CurrentScrollSection == 0)
			{
				scrollPlus = 1;
			}
			scrollSection = CurrentScrollSection;
			scrollTime = 0;
		}

		if(scrollTime < 1)
		{
			if(scrollTime < 1)
				scrollTime += Time.deltaTime/TimeToScroll;
			else
				scrollTime = 1;
         // With 4 sections, section 3 targets 0.75; Mathf.Lerp clamps t, so a scrollTime a little
         // over 1 still lands exactly on 0.75.
         scrollTo = Mathf.Lerp(prevScrollSection, 1f/NumberOfScrollSections*scrollSection,scrollTime);	
		 scrollView.SetScrollPercentWithoutEvent(scrollTo);
		}
	}
}
