/*
 * Coroutine extension methods that play an Animation clip forward or backward and then call
 * onComplete with true. With useTimeScale set, Unity advances the clip and the coroutine polls
 * IsPlaying each frame. Without it, the coroutine moves the clip by hand from
 * Time.realtimeSinceStartup, so playback goes on even when Time.timeScale is 0. The caller must
 * run the returned enumerator through StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

internal static class AnimationExtensions
{

	/// <summary>
	/// Plays animation; pass TRUE to useTimeScale param to use deltaTime instead of unscaledDeltatime
	/// </summary>
	public static IEnumerator Play(this Animation animation,
		string clipName,
		bool useTimeScale,
		Action<bool> onComplete)
	{
		if (useTimeScale == false)
		{
			// On this path, elapsed real time builds up in _progressTime and is mapped onto
			// normalizedTime every frame. Sample then applies that pose at once. For example, a 2
			// s clip after 0.5 s of real time gets normalizedTime 0.25.
			var _currState = animation[clipName];
			bool isPlaying = true;
			float _startTime = 0.0f;
			float _progressTime = 0.0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;

			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;

			while (isPlaying)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += deltaTime;
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();

				// A looping clip restarts at zero and never leaves the loop, so onComplete is
				// reached only for other wrap modes.
				if (_progressTime >= _currState.length)
				{
					if (_currState.wrapMode != WrapMode.Loop)
					{
						isPlaying = false;
					}
					else
					{
						_progressTime = 0.0f;
					}
				}

				yield return new WaitForEndOfFrame();
			}
			yield return null;
			if (onComplete != null)
				onComplete(true);
		}
		else
		{
			animation.Play(clipName);
			while (animation.IsPlaying(clipName))
				yield return null;
			if (onComplete != null)
				onComplete(true);
		}
	}


	/// <summary>
	/// Plays animation in reverse order; pass TRUE to useTimeScale param to use deltaTime instead of unscaledDeltatime
	/// </summary>
	public static IEnumerator Reverse(this Animation animation,
		string clipName,
		bool useTimeScale,
		Action<bool> onComplete)
	{
		if (useTimeScale == false)
		{
			var _currState = animation[clipName];
			bool isPlaying = true;
			float _progressTime = 0.0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;
			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;

			while (isPlaying)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += deltaTime;
				animation.Play(clipName);
				// The position counts down from the end: after 0.5 s on a 2 s clip, normalizedTime
				// is 1 - 0.25 = 0.75. The Play, Sample, Stop sequence poses the clip for this
				// frame without letting it advance on its own.
				_currState.normalizedTime = 1.0f - _progressTime / _currState.length;
				animation.Sample();
				animation.Stop();

				if (_progressTime >= _currState.length)
				{
					if (_currState.wrapMode != WrapMode.Loop)
					{
						isPlaying = false;
					}
					else
					{
						_progressTime = 0.0f;
					}
				}
				yield return new WaitForEndOfFrame();
			}
			yield return null;
			if (onComplete != null)
				onComplete(true);
		}
		else
		{
			var _currState = animation[clipName];
			// This path runs the clip backward from its end, then puts speed back to 1 so later
			// forward plays are not reversed.
			_currState.speed = -1f;
			_currState.time = _currState.length;
			animation.Play(clipName);
			while (animation.IsPlaying(clipName))
				yield return null;
			_currState.speed = 1f;
			if (onComplete != null)
				onComplete(true);
		}
	}
}
