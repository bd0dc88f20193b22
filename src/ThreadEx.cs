/*
 * Fire-and-forget helpers: exec runs the delegate on a new dedicated thread and exec2 queues it on
 * the shared thread pool, either optionally with one argument.
 */
using System;
using System.Threading;
using UnityEngine;

public class ThreadEx
{
	public ThreadEx ()
	{
	}
	
	public static void exec (ThreadStart fn){
		Thread gd = new Thread (fn);
		gd.Start ();
	}
	
	public static void exec (ParameterizedThreadStart fn, System.Object obj){
		Thread gd = new Thread (fn);
		gd.Start (obj);
	}
	
	public static void exec2 (WaitCallback fn){
		ThreadPool.QueueUserWorkItem (fn);
	}
	
    public static void exec2 (WaitCallback fn, object x){
		ThreadPool.QueueUserWorkItem (fn, x);
	}
	
}
