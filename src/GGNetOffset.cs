/*
 * Static network offset values; resetOffset zeroes them, and the getters divide the stored values
 * by 1000, so 250 reads back as 0.25.
 */
using UnityEngine;

public class GGNetOffset {
	public static long lastTick = -1;
	public static long delay;
	public static long highDelay;
	
	public static float netOffset;
	
	public static float netOffsetMax;
	
	public GGNetOffset () {
	}
	
	public static void resetOffset() {
		netOffset = 0;
		netOffsetMax = 0;
		lastTick = 0;
		highDelay = 0;
	}

	public static float getNetOffset() {
		return netOffset /1000;
	}

	public static float getNetOffsetMax() {
		return netOffsetMax / 1000;
	}
}
