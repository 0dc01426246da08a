// The quests of Stan, Sonia, Meena, Mac and Myrtle: collect an amount of one special each.
public class QuestManager
{
    public class Quest
    {
        public string questSetter;      // null once every quest is done
        public int setterNumber;        // as MenuManager numbers them: 0 Stan, 1 Sonia, 2 Meena, 3 Mac, 4 Myrtle
        public int questNumber;
        public string targetObj;        // sprite name of the special to collect
        public int amountRequired;

        public Quest(string questSetter, int setterNumber, int questNumber, string targetObj, int amountRequired)
        {
            this.questSetter = questSetter;
            this.setterNumber = setterNumber;
            this.questNumber = questNumber;
            this.targetObj = targetObj;
            this.amountRequired = amountRequired;
        }
    }

    private static readonly Quest[] s_quests = {
        new Quest("Stan", 0, 0, "spanner", 3),
        new Quest("Sonia", 1, 0, "paintbrush", 3),
        new Quest("Meena", 2, 0, "seeds", 3),
        new Quest("Mac", 3, 0, "hammer", 3),
        new Quest("Myrtle", 4, 0, "teacup", 3),
        new Quest("Stan", 0, 1, "bolt", 5),
        new Quest("Sonia", 1, 1, "paintpot", 5),
        new Quest("Meena", 2, 1, "wateringcan", 5),
        new Quest("Mac", 3, 1, "nails", 5),
        new Quest("Myrtle", 4, 1, "teapot", 5),
        new Quest("Stan", 0, 2, "wrench", 8),
        new Quest("Sonia", 1, 2, "easel", 8),
        new Quest("Meena", 2, 2, "trowel", 8),
        new Quest("Mac", 3, 2, "saw", 8),
        new Quest("Myrtle", 4, 2, "cake", 8),
        new Quest("Stan", 0, 3, "gear", 10),
        new Quest("Sonia", 1, 3, "canvas", 10),
        new Quest("Meena", 2, 3, "flowerpot", 10),
        new Quest("Mac", 3, 3, "plank", 10),
        new Quest("Myrtle", 4, 3, "scone", 10),
        new Quest("Stan", 0, 4, "toolbox", 12),
        new Quest("Sonia", 1, 4, "palette", 12),
        new Quest("Meena", 2, 4, "wheelbarrow", 12),
        new Quest("Mac", 3, 4, "ladder", 12),
        new Quest("Myrtle", 4, 4, "picnicbasket", 12),
    };

    public static Quest currentQuest = new Quest(null, -1, -1, null, 0);
    public static bool activeQuest;

    private static QuestManager s_instance;

    public static QuestManager getInstance()
    {
        if (s_instance == null) {
            s_instance = new QuestManager();
        }
        return s_instance;
    }

    // the current quest becomes the first one the save has not completed
    public static void UpdateRec()
    {
        Save save = Save.getInstance();
        currentQuest = new Quest(null, -1, -1, null, 0);
        foreach (Quest quest in s_quests) {
            if (!save.isQuestCompleted(quest.setterNumber, quest.questNumber)) {
                currentQuest = quest;
                break;
            }
        }
    }

    // the current quest is done: saved, and the next one becomes current
    public void CompleteQuest()
    {
        Save save = Save.getInstance();
        save.setQuestCompleted(currentQuest.setterNumber, currentQuest.questNumber);
        save.save();
        Reset();
    }

    // a new run's quest state
    public void Reset()
    {
        UpdateRec();
        activeQuest = currentQuest.questSetter != null;
    }
}
