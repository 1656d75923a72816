/*
 * Provides two static random sources: NSR draws from SEEDRND, which NewRandomSeed can reseed to
 * repeat a sequence, and Range draws from RND. Each generator is created on first use if it is
 * null, and every call also stores its return value in the shared result or intResult field.
 */
using UnityEngine;
using System;

public class GRND : MonoBehaviour {
	public static System.Random RND;
	public static System.Random SEEDRND;
	public static float result;
	public static int intResult;

	//SeedRandom
	public static int NSR(int min,int max){
		if (SEEDRND == null){
			NewRandomSeed(100);
		}
		intResult = SEEDRND.Next (min,max);
		return intResult;
	}
	public static float NSR(float min,float max){
		if (SEEDRND == null){
			NewRandomSeed(100);
		}
		result = (float)SEEDRND.NextDouble ();
		result = MathHelp.Remap(result,0,1.0f,min,max);
		return result;
	}
	public static void NewRandomSeed(int seed){
		SEEDRND = new System.Random(seed);
	}

	//Normal Random
	public static float Range(float min,float max){
		if (RND == null){
			RND = new System.Random (1111);
		}
		result = (float)RND.NextDouble ();
		result = MathHelp.Remap(result,0,1.0f,min,max);
		return result;
	}
	public static int Range(int min,int max){
		if (RND == null){
			RND = new System.Random (2222);
		}
		intResult = RND.Next (min,max);
		return intResult;
	}

}
