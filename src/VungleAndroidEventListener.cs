/*
 * Java-facing proxy for the SDK's event listener interface that defers every callback. Each one
 * captures its arguments in a closure and queues it on the WorkQueue, so the wrapped listener runs
 * only when the queue is drained, as VunglePlugin.Update does each frame. With a null listener,
 * every callback is dropped.
 */
using System;
using UnityEngine;

public class VungleAndroidEventListener : AndroidJavaProxy, IVungleEventListener
{
	private IVungleEventListener listener;
	private WorkQueue workQueue;
	
	public VungleAndroidEventListener( IVungleEventListener listener, WorkQueue workQueue ) : base("com.vungle.publisher.EventListener")
	{
		this.listener = listener;
		this.workQueue = workQueue;
	}
		
	public void onVideoView ( bool isCompletedView, int watchedMillis, 
    	int videoDurationMillis )
	{
		if ( listener != null )
		{
			// The lambda captures the three arguments, so the queued call replays the exact values
			// received.
			Action action = new Action(
				() => {
					listener.onVideoView( isCompletedView, watchedMillis, 
					    videoDurationMillis);
				}
			);

			workQueue.AddTask(action);
		}
	}

	public void onAdStart()
	{
		if ( listener != null )
		{
			Action action = new Action(
				() => {
					listener.onAdStart();
				}
			);
			
			workQueue.AddTask(action);
		}
	}

	public void onAdEnd ( bool wasCallToActionClicked )
	{
		if ( listener != null )
		{
			Action action = new Action(
				() => {
					listener.onAdEnd(wasCallToActionClicked);
				}
			);
			
			workQueue.AddTask(action);
		}
	}

	public void onCachedAdAvailable ()
	{
		if ( listener != null )
		{
			Action action = new Action(
				() => {
					listener.onCachedAdAvailable();
				}
			);
			
			workQueue.AddTask(action);
		}
	}
	
	public void onAdUnavailable ( string message )
	{
		if ( listener != null )
		{
			Action action = new Action(
				() => {
					listener.onAdUnavailable(message);
				}
			);
			
			workQueue.AddTask(action);
		}
	}

	/// <summary>
	/// Answers the Java side's toString with the .NET ToString.
	/// </summary>
	public string toString() {
		return this.ToString();
	}
}
