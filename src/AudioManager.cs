using UnityEngine;
using System.Collections;

/// <summary>
/// The one sound player, on the view UI/Common/AudioManager; it is made once and lives across scene
/// loads. Clips are loaded by name from Resources/Audio, the names below or the tables' own names.
/// Music plays only while Constrant.settingInfo.musicOn is set and effects only while soundOn is set;
/// the mute and open methods change those flags, which the setting view then saves.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public const string ButtonClickAudio = "ButtonClick";
	public const string UIUse = "UIUse";
	public const string UIReward = "UIReward";
	public const string UIBuyAudio = "UIBuy";
	public const string UIUpgrage = "UIUpgrade";
	public const string UIIntoMap = "UIIntoMap";
	public const string PickItemAudio = "PickItem";
	public const string DropItemAudio = "DropItem";
	public const string HeroAttackAudio1 = "HeroAttack1";
	public const string HeroAttackAudio2 = "HeroAttack2";
	public const string HeroAttackAudio3 = "HeroAttack3";
	public const string HeroAttackAudio4 = "HeroAttack4";
	public const string HeroDieingAudio = "HeroDieing";
	public const string HeroSkillFlame = "HeroSkillFlame";
	public const string HeroSkillArmorup = "HeroSkillArmorup";
	public const string HeroSkillLandSchop = "HeroSkillLandchop";
	public const string HeroSkillWhirlWind = "HeroSkillWhirlwind";
	public const string HeroSkillRebound = "HeroSkillRebound";
	public const string HeroSkillRapidflash = "HeroSkillRapidflash";
	public const string HeroSkillBloodthirsty = "HeroSkillBloodthirsty";
	public const string HeroSkillArrowEctricity = "HeroSkillArrowElectricity";
	public const string HeroSkillGodMode = "HeroSkillGodMode";

	private const string AudioPath = "Audio/";
	private const string MenuSceneBgMusic = "MenuSceneBg";
	private const string PlayingSceneBgMusic = "PlayingSceneBg";
	// An attacked sound is this name followed by the attack's element type.
	private const string AttackedAudio = "Attacked";

	private static AudioManager audioManager;

	private AudioSource bgAudioSource;
	private AudioSource soundAudioSource;
	public AudioSource heroaudioSource;

	public static AudioManager getAudioManager()
	{
		return audioManager;
	}

	void Awake()
	{
		audioManager = this;
		DontDestroyOnLoad(gameObject);

		bgAudioSource = gameObject.AddComponent<AudioSource>();
		bgAudioSource.loop = true;
		soundAudioSource = gameObject.AddComponent<AudioSource>();
		heroaudioSource = gameObject.AddComponent<AudioSource>();
	}

	public void playMenuSceneBgMusic()
	{
		playBgMusic(MenuSceneBgMusic);
	}

	public void playPlayingSceneBgMusic()
	{
		playBgMusic(PlayingSceneBgMusic);
	}

	private void playBgMusic(string name)
	{
		bgAudioSource.clip = Resources.Load(AudioPath + name) as AudioClip;
		bgAudioSource.mute = !Constrant.settingInfo.musicOn;
		bgAudioSource.Play();
	}

	public void playSoundEffect(string name)
	{
		if (!Constrant.settingInfo.soundOn)
		{
			return;
		}
		AudioClip clip = Resources.Load(AudioPath + name) as AudioClip;
		if (clip != null)
		{
			soundAudioSource.PlayOneShot(clip);
		}
	}

	public void playAttackedSoundEffect(string type)
	{
		playSoundEffect(AttackedAudio + type);
	}

	/// <summary>
	/// One skill sound at a time: a new one replaces the one playing. A looping one plays until
	/// stopHeroSKillSound stops it.
	/// </summary>
	public void playHeroSkillSound(string name, bool loop, ulong delay)
	{
		if (!Constrant.settingInfo.soundOn)
		{
			return;
		}
		heroaudioSource.clip = Resources.Load(AudioPath + name) as AudioClip;
		heroaudioSource.loop = loop;
		heroaudioSource.Play(delay);
	}

	public IEnumerator stopHeroSKillSound(float delay)
	{
		yield return new WaitForSeconds(delay);
		heroaudioSource.Stop();
	}

	public void muteSoundEffect()
	{
		Constrant.settingInfo.soundOn = false;
		soundAudioSource.Stop();
		heroaudioSource.Stop();
	}

	public void openSoundEffect()
	{
		Constrant.settingInfo.soundOn = true;
	}

	public void muteBgMusic()
	{
		Constrant.settingInfo.musicOn = false;
		bgAudioSource.mute = true;
	}

	public void openBgMusic()
	{
		Constrant.settingInfo.musicOn = true;
		bgAudioSource.mute = false;
	}
}
