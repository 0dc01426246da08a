using UnityEngine;

// The player's save, kept in PlayerPrefs: toggles, volumes, coins and quests.
public class Save
{
    public const int QUEST_SETTERS = 5;     // 0 Stan, 1 Sonia, 2 Meena, 3 Mac, 4 Myrtle
    public const int QUESTS_EACH = 5;

    private static Save s_instance;

    public static Save getInstance()
    {
        if (s_instance == null) {
            s_instance = new Save();
        }
        return s_instance;
    }

    bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
    void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    public bool isGodMode() { return GetBool("GodMode"); }
    public void setGodMode(bool on) { SetBool("GodMode", on); }
    public bool isOneTouchMode() { return GetBool("OneTouch"); }
    public void setOneTouchMode(bool on) { SetBool("OneTouch", on); }
    public bool isAccelerometerMode() { return GetBool("Accelerometer"); }
    public void setAccelerometerMode(bool on) { SetBool("Accelerometer", on); }
    public bool isControlModeA() { return GetBool("ControlModeA"); }
    public void setControlModeA(bool on) { SetBool("ControlModeA", on); }

    public int getTotalCoins() { return PlayerPrefs.GetInt("TotalCoins", 0); }
    public void setTotalCoins(int coins) { PlayerPrefs.SetInt("TotalCoins", coins); }

    // the keys SoundManager reads
    public float getMusicVolume() { return PlayerPrefs.GetFloat("MusicVolume", 1); }
    public void setMusicVolume(float volume) { PlayerPrefs.SetFloat("MusicVolume", volume); }
    public float getSfxVolume() { return PlayerPrefs.GetFloat("FXVolume", 1); }
    public void setSfxVolume(float volume) { PlayerPrefs.SetFloat("FXVolume", volume); }

    string QuestKey(int setter, int quest) { return "Quest" + setter + "_" + quest; }
    public bool isQuestCompleted(int setter, int quest) { return GetBool(QuestKey(setter, quest)); }
    public void setQuestCompleted(int setter, int quest) { SetBool(QuestKey(setter, quest), true); }

    public bool areAllCharactersQuestsCompleted(int setter)
    {
        for (int quest = 0; quest < QUESTS_EACH; quest++) {
            if (!isQuestCompleted(setter, quest)) {
                return false;
            }
        }
        return true;
    }

    public void save()
    {
        PlayerPrefs.Save();
    }

    // a new game: no coins, no quests done, toggles off
    public void reset()
    {
        setGodMode(false);
        setOneTouchMode(false);
        setAccelerometerMode(false);
        setControlModeA(false);
        setTotalCoins(0);
        for (int setter = 0; setter < QUEST_SETTERS; setter++) {
            for (int quest = 0; quest < QUESTS_EACH; quest++) {
                SetBool(QuestKey(setter, quest), false);
            }
        }
    }
}
