/*
 * Receives activity lifecycle callbacks: pre-start, start and pre-finish each carry a TimeSpan
 * countdown, while change events carry content with start and finish times.
 */
using System;
public interface IActivityView
{
	void OnActivityPreStart(TimeSpan _countDown);

	void OnActivityStart(TimeSpan _countDown);

	void OnActivityPreFinish(TimeSpan _countDown);

	void OnActivityFinish();

	void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime);
}
