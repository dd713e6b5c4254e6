/*
 * Holds the string keys for sound, music and volume setting events.
 */
using UnityEngine;

namespace Core
{
	public class SettingEvent
	{
		/// <summary>
		/// Listeners match on these string values, not on the field names, so editing a value
		/// detaches its subscribers.
		/// </summary>
		public const string PlayUISound = "SettingEvent.PlayUISound";
		public const string StopUISound = "SettingEvent.StopUISound";
		public const string PlayEffectSound = "SettingEvent.PlayEffectSound";
		public const string PlayEffectSoundLoop = "SettingEvent.PlayEffectSoundLoop";
		public const string StopEffectSound = "SettingEvent.StopEffectSound";
		
		/// <summary>
		/// Keys for SpeakSound playback, with replay, pause and continue besides play and stop.
		/// </summary>
		public const string PlaySpeakSound = "SettingEvent.PlaySpeakSound";
		public const string StopSpeakSound = "SettingEvent.StopSpeakSound";
		public const string ReplaySpeakSound = "SettingEvent.ReplaySpeakSound";
		public const string PauseSpeakSound = "SettingEvent.PauseSpeakSound";
		public const string ContinueSpeakSound = "SettingEvent.ContinueSpeakSound";

		public const string PlayMusic = "SettingEvent.PlayMusic";
		public const string StopMusic = "SettingEvent.StopMusic";
		public const string ContinueMusic = "SettingEvent.ContinueMusic";
		
		public const string PlayLogicSound = "SettingEvent.PlayLogicSound";//语音主要是用来播流式音频的
		public const string StopLogicSound = "SettingEvent.StopLogicSound";//停止音频主要是用在对战上面的音效

		/// <summary>
		/// Volume changes use separate keys for sound and for music.
		/// </summary>
		public const string ModifySoundVolume = "SettingEvent.ModifySoundVolume";
		public const string ModifyMusicVolume = "SettingEvent.ModifyMusicVolume";
		
		/// <summary>
		/// This value is "SettingEvent.OpenMusic", which differs from the field name, and that
		/// value is what listeners must match.
		/// </summary>
		public const string OpenMusicMsg = "SettingEvent.OpenMusic";
		public const string OpenUISoundMsg = "SettingEvent.OpenUISoundMsg";
		
	}
}
