/*
 * Checks level progress, audio volumes and settings kept through StorageManager and PlayerPrefs.
 * The constructor loads the levels list before each test. Complete wraps the completion call and
 * returns whether the whole game ended.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
	private readonly LevelsInfo levels = StorageManager.Levels;

	public ProgressTests()
	{
		levels.Load();
	}

	/// <summary>
	/// Level numbers start at 1 while Items starts at 0, so Complete(1, ...) updates Items[0].
	/// </summary>
	private bool Complete(int level, int stars, int score, params string[] bonuses)
	{
		bool gameCompleted;
		levels.SetLeveleCompleted(level, stars, score, new List<string>(bonuses), out gameCompleted);
		return gameCompleted;
	}

	[Fact]
	public void CompletingTheFirstLevelIsSavedAndUnlocksTheNext()
	{
		Assert.Equal(100, levels.Items.Count);
		Assert.Equal(LevelStateEnum.Current, levels.Items[0].State);
		Assert.Equal(LevelStateEnum.Locked, levels.Items[1].State);

		Assert.False(Complete(1, 3, 100, "a", "b"));

		Assert.Equal(4, ServiceLocator.Get<IGameInfoServices>().Gems);
		Assert.Contains("Facebook: PublishScores 100", output.ToString());
		Assert.Contains("Google Play: PostToLeaderboard 100", output.ToString());
		// Clearing Items and loading again reads the list back from storage, proving the
		// completion was saved.
		levels.Items = null;
		levels.Load();
		Assert.True(levels.IsLevelCompleted(1));
		Assert.Equal(3, levels.Items[0].StarsCount);
		Assert.Equal(new[] { "a", "b" }, levels.Items[0].ActivatedBonusesIds);
		Assert.Equal(LevelStateEnum.Current, levels.Items[1].State);
	}

	[Fact]
	public void ReplayGivesGemsForNewBonusesOnlyAndKeepsTheBestScore()
	{
		Complete(1, 3, 100, "a", "b");
		Complete(2, 2, 250);
		// 350 is the 100 from level 1 plus the 250 from level 2.
		Assert.Contains("Facebook: PublishScores 350", output.ToString());
		output.GetStringBuilder().Clear();

		// This replay scores less than the saved 100 and brings one new bonus, "c", since "b" was
		// already used.
		Complete(1, 1, 50, "b", "c");

		Assert.Equal(6, ServiceLocator.Get<IGameInfoServices>().Gems);
		Assert.Equal(100, levels.Items[0].Scores);
		// The best score is kept, but the star count takes the newest value, 1.
		Assert.Equal(1, levels.Items[0].StarsCount);
		// The weaker replay posts no score, so nothing is printed.
		Assert.Equal("", output.ToString());
		Assert.Equal(LevelStateEnum.Completed, levels.Items[1].State);
		Assert.Equal(LevelStateEnum.Current, levels.Items[2].State);
	}

	[Fact]
	public void LastLevelEndsTheGameAndUnknownLevelIsNotCompleted()
	{
		// Level 100 is the last of the 100 items, so completing it reports the game as finished.
		Assert.True(Complete(100, 3, 10));
		Assert.False(levels.IsLevelCompleted(101));
	}

	[Fact]
	public void AudioVolumesDefaultToHalfAndAreKeptInTheSettings()
	{
		var audio = StorageManager.Audio;
		Assert.Equal(0.5f, audio.SoundVolume);

		audio.SoundVolume = 0.25f;
		audio.MusicVolume = 0.75f;

		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.25f, audio.SoundVolume);
		Assert.Equal(0.75f, audio.MusicVolume);
	}

	[Fact]
	public void SettingsStoreBoolsAsIntsAndClearAllEmptiesThem()
	{
		Assert.False(SettingsManager.IsFBConnected);
		Assert.Equal("none", SettingsManager.Get("Name", "none"));

		SettingsManager.IsFBConnected = true;
		SettingsManager.Set("Name", "player");

		// The bool is saved as an int, 1 for true.
		Assert.Equal(1, PlayerPrefs.GetInt("IsFBConnected"));
		Assert.True(SettingsManager.IsFBConnected);
		Assert.Equal("player", SettingsManager.Get("Name", "none"));
		StorageManager.ClearAll();
		Assert.False(PlayerPrefs.HasKey("IsFBConnected"));
		// ClearAll also removes the saved levels list, not only settings keys.
		Assert.False(PlayerPrefs.HasKey("LevelsInfo"));
	}
}
