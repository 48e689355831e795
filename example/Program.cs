/*
 * Builds a scene of stub components around a MikuHandler and drives it with text commands. Scene
 * wires the objects and runs one zero-length frame, then Run applies each command line and returns
 * a status line read from handler and engine state. Main passes each line of standard input to
 * Run.
 */
using System;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Scene sets this and Run reads it, so Scene must run before Run.
	/// </summary>
	static MikuHandler h;
	public static DrawShadow shadow;

	public static void Scene(){
		Engine.Clear();
		var cam = new GameObject("Camera");
		var gyro = cam.AddComponent<GyroCam>();
		(gyro.restrictionMin, gyro.restrictionMax) = (new(20, 10), new(30, 20));
		var miku = new GameObject("Miku");
		miku.AddComponent<Animator>();
		miku.AddComponent<Collider>().rect = new(100, 0, 200, 400);
		h = miku.AddComponent<MikuHandler>();
		h.mAudio = miku.AddComponent<AudioSource>();
		h.mLight = miku.AddComponent<Light>();
		h.mAssistLight = miku.AddComponent<Light>();
		h.mfps = miku.AddComponent<UnityStandardAssets.Utility.FPSCounter>();
		h.mIdle = new("Idle");
		h.mDance = new("Dance");
		h.mDanceAnim = h.mDance.AddComponent<Animator>();
		h.mCam = cam.AddComponent<Camera>();
		cam.AddComponent<Renderer>();
		(shadow = cam.AddComponent<DrawShadow>()).t = new();
		// This zero-length frame calls Start on every component before any command, without
		// advancing Time.time.
		Engine.Frame(0);
	}

	public static string Run(params string[] lines){
		foreach(var line in lines){
			var w = line.Split(' ');
			float F(int i) => float.Parse(w[i]);
			if(w[0] == "touch") Input.touches.Add(new(new(F(1), F(2))));
			else if(w[0] == "tilt") Input.acceleration = new(F(1), F(2), F(3));
			else if(w[0] == "frames") for(int i = 0; i < F(1); i++) Engine.Frame(F(2) / 1000);
			else GameObject.Find(w[0]).SendMessage(w[1], w.Length > 2 ? w[2] : "");
		}
		return $"t={Time.time} STATUS={h.mAnimator.GetInteger("STATUS")} idle={h.mIdle.activeSelf} dance={h.mDance.activeSelf} {h.mDanceAnim.state} music={h.mAudio.isPlaying} masks={h.mLight.cullingMask},{h.mAssistLight.cullingMask} quality={QualitySettings.GetQualityLevel()} fps={h.mfps.m_CurrentFps} calls={string.Join(" ", AndroidJavaObject.calls)} cam={h.mCam.transform.localEulerAngles} shadow={shadow.r.material.mainTexture == shadow.t} gui={GUI.drawn.Item2 == shadow.t} {GUI.drawn.Item1}";
	}

	static void Main(){
		Scene();
		while(Console.ReadLine() is string line){
			try{
				Console.WriteLine(Run(line));
			}catch(Exception e){
				Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{Run()}");
			}
		}
	}
}
