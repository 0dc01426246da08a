// The farm's coin targets: the community's farm grows at each one.
public class ProgressManager
{
    public const int TARGET_1 = 100;
    public const int TARGET_2 = 250;
    public const int TARGET_3 = 500;
    public const int TARGET_4 = 1000;
    public const int TARGET_5 = 2000;
    public const int TARGET_NONE = int.MaxValue;    // every target is reached

    private static readonly int[] s_targets = { TARGET_1, TARGET_2, TARGET_3, TARGET_4, TARGET_5 };

    // the first target above coins
    public static int GetNextCoinTarget(int coins)
    {
        foreach (int target in s_targets) {
            if (target > coins) {
                return target;
            }
        }
        return TARGET_NONE;
    }

    public static int GetNextCoinTarget()
    {
        return GetNextCoinTarget(Save.getInstance().getTotalCoins());
    }

    // the target before this one, 0 before the first
    public static int MakePreviousCoinTarget(int target)
    {
        int previous = 0;
        foreach (int t in s_targets) {
            if (t >= target) {
                break;
            }
            previous = t;
        }
        return previous;
    }

    public static int GetPreviousCoinTarget()
    {
        return MakePreviousCoinTarget(GetNextCoinTarget());
    }

    // how many targets are passed going from one amount to the other
    public static int CountTargetsBetween(int from, int to)
    {
        int count = 0;
        foreach (int target in s_targets) {
            if (target > from && target <= to) {
                count++;
            }
        }
        return count;
    }

    // the target's number, 1 to 5 (sprite farm_progress_N)
    public static int GetBoundary(float target)
    {
        return System.Array.IndexOf(s_targets, (int)target) + 1;
    }
}
