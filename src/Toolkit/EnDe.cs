/*
 * Static en/de pairs that encode a number by negating it and decode it by negating again, so
 * de(en(x)) returns x.
 */
namespace Toolkit {
	public class EnDe {
		public EnDe() {
		}
		/// <summary>
		/// For byte and short, the negation promotes the value to int, so these overloads return
		/// int; en of 7 gives -7.
		/// </summary>
		public static int en(byte val){
			return -val;
		}
		public static int de(byte val){
			return -val;
		}
		public static int en(short val){
			return -val;
		}
		public static int de(short val){
			return -val;
		}
		public static int en(int val){
			return -val;
		}
		public static int de(int val){
			return -val;
		}
		public static double en(double val){
			return -val;
		}
		public static double de(double val){
			return -val;
		}
		public static float en(float val){
			return -val;
		}
		public static float de(float val){
			return -val;
		}
		public static long en(long val){
			return -val;
		}
		public static long de(long val){
			return -val;
		}
	}
}
