/*
 * Estimates one-way latency from ping round trips. startPing sends a ping every timePing seconds
 * of frame time, endPing stores half the elapsed time in a ten-slot ring buffer, and getPing
 * filters the samples into one value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



public class GGPing {
	
	
	public static float[] pingTime = new float[10];
	
	public static int pingIndex;
	
	public static long lastTick = -1;
	
	public static float tmpPing;
	
	public static float timePing = 10.0f;
	public GGPing () {
		
	}
	
	public static  void setPing(float time) {
		// Non-positive times become 1, so the slot still counts as filled in getPing.
		if (time <= 0) time = 1;
		pingTime[pingIndex++] = time;
		if (pingIndex == pingTime.Length) {
			pingIndex = 0;
		}
	}
	
	public static void startPing() {
		tmpPing += Time.deltaTime;
		if (tmpPing > timePing) {
			tmpPing = 0;
			lastTick = DateTime.Now.Ticks;
			Game.GetInstance().sessionBattle.sendPing();
		}
	}
	
	/// <summary>
	/// A lastTick of -1 means no ping is pending, so a call with no matching send is ignored.
	/// </summary>
	public static  void endPing() { 
		if (lastTick != -1) {
			long beginTime = DateTime.Now.Ticks;
			long ping = beginTime - lastTick;
			
			setPing((float) TimeSpan.FromTicks(ping).TotalMilliseconds / 2);
			lastTick = -1;
		}
	}
	
	public static int getPing() {
		List<int> lstPing = new  List<int>();
		for (int i = 0; i < pingTime.Length; i++) {
			if (pingTime[i] > 0) {
				lstPing.Add((int)pingTime[i]);
			}
		}
		
		// Two 16 ms samples are added when fewer than two exist, so getLatency never divides by a
		// count minus one of zero.
		if (lstPing.Count < 2) {
			lstPing.Add(16);
			lstPing.Add(16);
		}
		
		return getLatency(lstPing);
	}

	/// <summary>
	/// Averages the samples lying within one deviation of the median: [10, 20, 30] gives deviation
	/// 10, bounds 10 to 30 and result 20.
	/// </summary>
	public static  int getLatency(List<int> aInput) {
		aInput.Sort();
		int sumSquared = 0;
		int sum = 0;
		
		int inputSize = aInput.Count;
		
		foreach (int test in aInput) {
			sumSquared += test * test;
			sum += test;
		}
		
		sum = sum * sum / inputSize;
		int deviation = (int) Mathf.Sqrt((sumSquared - sum) / (inputSize - 1));
		
		int median = inputSize % 2 == 0 ? (aInput[inputSize / 2] + aInput[inputSize / 2 - 1]) / 2 : aInput[inputSize / 2];
		
		int[] boundaries = {median - deviation, median + deviation};
		
		int newSize = 0;
		int newSum = 0;
		
		foreach(int test in aInput) {
			if (boundaries[0] <= test && test <= boundaries[1]) {
				newSize++;
				newSum += test;
			}
		}
		return newSum/newSize;
	}

}
