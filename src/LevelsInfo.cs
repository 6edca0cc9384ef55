/*
 * Keeps per-level progress for 100 levels as a list serialized into one PlayerPrefs string. Load
 * either reads that list or builds a fresh one with only level 1 open and saves it right away.
 * SetLeveleCompleted records a result, awards gems for bonuses not seen before, publishes the
 * total score when it rises, unlocks the next level and saves.
 */
using System.Collections.Generic;
using System.Linq;

public class SceneInfo
{
}

public class LevelInfoItem
{
    public int LevelNumber { get; set; }

    public LevelStateEnum State { get; set; }

    public int StarsCount { get; set; }

    public int Scores { get; set; }

    public SceneInfo Scene { get; set; }

    public List<string> ActivatedBonusesIds { get; set; }
}

public class LevelsInfo
{
    private const string constKey = "LevelsInfo";
    public List<LevelInfoItem> Items { get; set; }

    public void SetLeveleCompleted(int levelNumber, int stars, int score, List<string> activatedBonusesIds, out bool gameCompleted)
    {
        gameCompleted = false;
        // The level number must exist in Items; otherwise currentLevel is null and the next line
        // throws.
        var currentLevel = Items.FirstOrDefault(a => a.LevelNumber == levelNumber);
        if (currentLevel.ActivatedBonusesIds == null)
        {
            currentLevel.ActivatedBonusesIds = new List<string>();
        }
        // The query is lazy: Count and AddRange each run it. With incoming bonuses a and b and
        // stored a, one is new and 2 gems are added.
        var activatedNewBonuses = activatedBonusesIds.Where(b => !currentLevel.ActivatedBonusesIds.Contains(b));
        if (ProManager.IsProVersion)
        {
            ServiceLocator.Get<IGameInfoServices>().Gems += activatedNewBonuses.Count() * 2;
        }
        else
        {
            ServiceLocator.Get<IGameInfoServices>().Gems += activatedNewBonuses.Count() * 2;
        }
        currentLevel.ActivatedBonusesIds.AddRange(activatedNewBonuses);

        currentLevel.State = LevelStateEnum.Completed;
        // Stars are overwritten by every completion, unlike the score.
        currentLevel.StarsCount = stars;
        // Only a higher score is kept, and only then is the sum across all levels sent to Facebook
        // and the Google Play leaderboard.
        if (currentLevel.Scores < score)
        {
            currentLevel.Scores = score;
            var sum = Items.Sum(i => i.Scores);
            FBManager.PublishScores(sum);
            GooglePlayManager.PostToLeaderboard(sum);
        }

        var nextLevel = Items.FirstOrDefault(a => a.LevelNumber == levelNumber + 1);

        if (nextLevel != null)
        {
            // Only a Locked next level becomes Current, so an already completed level keeps its
            // state.
            if (nextLevel.State == LevelStateEnum.Locked)
            {
                nextLevel.State = LevelStateEnum.Current;
            }
        }
        else
        {
            // No following item means the last level, 100 when freshly built, has been completed.
            gameCompleted = true;
        }

        Save();
    }

    private void InitailizeLevelList()
    {
        Items = new List<LevelInfoItem>();
        // Builds levels 1 through 100, all Locked, before level 1 is set to Current.
        for (int i = 1; i <= 100; i++)
        {
            Items.Add(new LevelInfoItem
            {
                LevelNumber = i,
                Scores = 0,
                StarsCount = 0,
                State = LevelStateEnum.Locked
            });
        }

        // Set the first level's state equal to "Current"
        var firstItem = Items.First();
        firstItem.Scores = 0;
        firstItem.StarsCount = 0;
        firstItem.State = LevelStateEnum.Current;
    }

    public void Load()
    {
        // A missing key means first run: build the defaults and persist them at once.
        if (UnityEngine.PlayerPrefs.HasKey(constKey))
        {
            Items = Serializer.DeserializeObject<List<LevelInfoItem>>(UnityEngine.PlayerPrefs.GetString(constKey));
        }
        else
        {
            InitailizeLevelList();
            Save();
        }
    }

    public void Save()
    {
        UnityEngine.PlayerPrefs.SetString(constKey, Serializer.SerializeObject(Items));
        UnityEngine.PlayerPrefs.Save();
    }

    public bool IsLevelCompleted(int levelNumber)
    {
        // An unknown level number counts as not completed.
        LevelInfoItem currentLevel = Items.FirstOrDefault(l => l.LevelNumber == levelNumber);
        if (currentLevel == null)
        {
            return false;
        }
        return currentLevel.State == LevelStateEnum.Completed;
    }

}
