/*
 * Wraps System.Threading.Timer to call a callback with a fixed argument, either once or
 * repeatedly. The first run is given as a millisecond delay or as a wall-clock DateTime, and the
 * DateTime overloads turn the target into a delay before handing off to the millisecond ones. The
 * argument v is captured by the wrapper lambda, so the timer's own state is null.
 */
using System;
using System.Threading;

namespace Toolkit
{
	public class TimerEx
	{
		public TimerEx ()
		{
		}

		public static  Timer schedule(TimerCallback fn, System.Object v, DateTime t)
		{
			DateTime now = System.DateTime.Now;
			// CompareTo is at most 0 when now is not later than t; a target ten seconds ahead
			// yields about 10000 ms, while a past target keeps the 1 ms delay.
			int rs = now.CompareTo(t);
			long time = 1;//无论时间正负，0s后执行
			if (rs <= 0) {
				TimeSpan span = t.Subtract(now);
				double temp = span.TotalMilliseconds;
				time = Convert.ToInt64(temp);
				time = time < 0 ? 2 : time;//如果这里是负数就使用默认值
			}
			return schedule (fn, v, time);//执行
		}  
		
		//scheduleOnce
		public static Timer schedule(TimerCallback fn, System.Object v ,long initialDelay)
		{	
			Timer timer=null;
			// timer is assigned after the Timer is built and read inside the callback, which lets
			// the single run dispose its own timer.
			TimerCallback timerCallback = new TimerCallback((o)=>{
					fn(v);
					timer.Dispose();//执行完后销毁定时器
					});
			timer = new Timer(timerCallback, null, (long)initialDelay, System.Threading.Timeout.Infinite);//一次性的执行
			return timer;
		}
		
		//scheduleRepeat
		public static Timer schedule(TimerCallback fn, System.Object v , DateTime t ,long delay)
		{
			DateTime now = System.DateTime.Now;
			int rs = now.CompareTo(t);
			long time = 1;//无论时间正负，0s后执行
			if (rs <= 0) {
				TimeSpan span = t.Subtract(now);
				double temp = span.TotalMilliseconds;
				time = Convert.ToInt64(temp);
				time = time < 0 ? 2 : time;//如果这里是负数就使用默认值
			}
			return schedule (fn, v, time,delay);//执行
		}  
		
		//scheduleRepeat
		public static Timer schedule(TimerCallback fn, System.Object v ,long initialDelay, long delay)
		{
			Timer timer = null;
			// The caller stops a repeating timer by disposing the returned Timer.
			TimerCallback timerCallback = new TimerCallback((o)=>{
					fn(v);
					});
			timer = new Timer(timerCallback, null, (long)initialDelay, (long)delay);//delay参数用于周期循环，0的话，只执行一次
			return timer;
		}
		
		//scheduleRepeat
		public static Timer schedule(TimerCallback fn, System.Object v ,long initialDelay, long delay, int t)
		{
			Timer timer = null;
			TimerCallback timerCallback = new TimerCallback((o)=>{
					fn(v);//调用传入的函数
					// t counts the remaining runs: with t = 3 the callback runs three times and
					// the timer is disposed after the third.
					if(--t<=0)//循环周期
					{
						timer.Dispose();//执行完后销毁定时器
					}
				});
			timer = new Timer(timerCallback, null, (long)initialDelay, (long)delay);//delay参数用于周期循环，0的话，只执行一次
			return timer;
		}

		public static void sample ()
		{
			TimerEx.schedule (TimerEx.func,"date time",System.DateTime.Now.Add(new System.TimeSpan(0,0,10)));
		}
		
		public static void func (System.Object o)
		{
			Console.WriteLine (o);
		}
	}
}
