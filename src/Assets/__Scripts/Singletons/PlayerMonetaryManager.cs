/*
 * Tracks the player's gold and silver, each split into a real and a false amount, with the totals
 * being their sums. Removal spends real currency first, then false. Add, remove and the setters
 * call LocalSaver and send a change message with the old total, new total and difference whenever
 * the total changed. init loads all four values without saving or messaging.
 */
using UnityEngine;

// Монетарная система игрока.
public class PlayerMonetaryManager {
  private int realGold;
  private int falseGold;
  private int realSilver;
  private int falseSilver;

  public PlayerMonetaryManager() {}

  // Вычисляет сколько реального/нереального золота было списано.
  public int[] RemoveGold(int count) {
    // The total is snapshotted before any change so the message can report the old total and the
    // difference.
    int allGoldCount = TotalGold;
    // This becomes the last slot of the result; 1 means the amount was not covered.
    int isNotEnoughMoney = 1;

    int spentRealGold = 0;
    int spentFalseGold = 0;
    int spentRealSilver = 0;
    int spentFalseSilver = 0;

    // Real gold covers the whole amount. With real 10, false 5 and count 4: real becomes 6 and the
    // result is [4,0,0,0,0].
    if (count <= realGold) {
      spentRealGold = count;
      realGold -= count;
      
      if (realGold < 0) {
        realGold = 0;
      }

      isNotEnoughMoney = 0;
    } else if (count <= realGold + falseGold) {
      // Real gold covers part and false gold the rest. With real 10, false 5 and count 12:
      // otherCount is 2, real becomes 0, false becomes 3 and the result is [10,2,0,0,0].
      int otherCount = count - realGold;
      spentRealGold = realGold;
      spentFalseGold = otherCount;
      realGold = 0;
      falseGold -= otherCount;

      if (falseGold < 0) {
        falseGold = 0;
      }

      // Мне было лень проверять неравенство так: w < r + f.
      // Поэтому я выделил три случая:
      // w < r, w = r, w > r but < r + f.

      if (otherCount != count) {
        isNotEnoughMoney = 0;
      }
    } else if (count > realGold + falseGold) {
    }

    // The save runs even when the amount exceeded the total and nothing was deducted.
    LocalSaver.save();

    int currentCount = TotalGold;

    // Result layout: real gold, false gold, real silver and false silver spent, then the
    // not-enough flag. The silver slots here are always 0.
    int[] result = new int[5] {
      spentRealGold,
      spentFalseGold,
      spentRealSilver,
      spentFalseSilver,
      isNotEnoughMoney
    };

    // When nothing was deducted the total is unchanged, so no message is sent.
    if (allGoldCount != currentCount) {
      MessageSender.sendGoldChangedMessage(allGoldCount, currentCount, currentCount - allGoldCount);
    }

    return result;
  }

  /// <summary>
  /// The count is applied as given, without a range check; a zero count leaves the total unchanged,
  /// so no message is sent.
  /// </summary>
  public void AddGold(int count, bool isReal) {
    int allGoldCount = TotalGold;

    if (isReal) {
      realGold += count;
    } else {
      falseGold += count;
    }

    LocalSaver.save();

    int currentCount = TotalGold;

    if (allGoldCount != currentCount) {
      MessageSender.sendGoldChangedMessage(allGoldCount, currentCount, currentCount - allGoldCount);
    }
  }

  public int TotalGold {
    get {
      return (realGold + falseGold);
    }
  }

  /// <summary>
  /// Mirrors RemoveGold for silver, filling only the two silver slots of the same five-slot result.
  /// </summary>
  public int[] RemoveSilver(int count) {
    int isNotEnoughMoney = 1;

    int spentRealGold = 0;
    int spentFalseGold = 0;
    int spentRealSilver = 0;
    int spentFalseSilver = 0;

    int allSilverCount = TotalSilver;

    // Real silver covers the whole amount; real 8 and count 8 leaves real at 0 with spent real
    // silver 8.
    if (count <= realSilver) {
      realSilver -= count;
      spentRealSilver = count;

      if (realSilver < 0) {
        realSilver = 0;
      }

      isNotEnoughMoney = 0;
    } else if (count <= realSilver + falseSilver) {
      int otherCount = count - realSilver;

      spentRealSilver = realSilver;
      spentFalseSilver = otherCount;

      realSilver = 0;
      falseSilver -= otherCount;

      if (falseSilver < 0) {
        falseSilver = 0;
      }

      // Мне было лень проверять неравенство так: w < r + f.
      // Поэтому я выделил три случая:
      // w < r, w = r, w > r but < r + f.

      if (otherCount != count) {
        isNotEnoughMoney = 0;
      }
    } else if(count > realSilver + falseSilver) {
      isNotEnoughMoney = 1;
    }

    LocalSaver.save();

    int currentCount = TotalSilver;

    int[] result = new int[5] {
      spentRealGold,
      spentFalseGold,
      spentRealSilver,
      spentFalseSilver,
      isNotEnoughMoney
    };

    if (currentCount != allSilverCount) {
      MessageSender.sendSilverChangedMessage(allSilverCount, currentCount, currentCount - allSilverCount);
    }

    return result;
  }

  public void AddSilver(int count, bool isReal, bool applyBonus) {
    // Zero or negative counts return before the snapshot, so nothing is saved or announced.
    if (count <= 0) {
      return;
    }
    int allSilverCount = TotalSilver;

    if (isReal) {
      realSilver += count;
      if (applyBonus) {
        // The bonus is computed from the base count and added to the same pool, so real silver
        // rises by count plus GamePlay.getBonusSilverAddition(count).
        realSilver += GamePlay.getBonusSilverAddition(count);
      }
    } else {
      falseSilver += count;
      if (applyBonus) {
        falseSilver += GamePlay.getBonusSilverAddition(count);
      }
    }

    LocalSaver.save();

    int currentCount = TotalSilver;

    if (allSilverCount != currentCount) {
      MessageSender.sendSilverChangedMessage(allSilverCount, currentCount, currentCount - allSilverCount);
    }
  }

  public int TotalSilver {
    get {
      return (realSilver + falseSilver);
    }
  }

  /// <summary>
  /// Each setter replaces one part outright. Saving is optional, but the change message is still
  /// sent whenever the total moved, even when save is false.
  /// </summary>
  public void setRealGold(int count, bool save) {
    int allCount = TotalGold;
    realGold = count;

    if (save) {
      LocalSaver.save();
    }

    int currentCount = TotalGold;

    if (allCount != currentCount) {
      MessageSender.sendGoldChangedMessage(allCount, currentCount, currentCount - allCount);
    }
  }

  public void setFalseGold(int count, bool save) {
    int allCount = TotalGold;
    falseGold = count;

    if (save) {
      LocalSaver.save();
    }

    int currentCount = TotalGold;

    if (allCount != currentCount) {
      MessageSender.sendGoldChangedMessage(allCount, currentCount, currentCount - allCount);
    }
  }

  public void setRealSilver(int count, bool save) {
    int allCount = TotalSilver;
    realSilver = count;

    if (save) {
      LocalSaver.save();
    }

    int currentCount = TotalSilver;

    if (allCount != currentCount) {
      MessageSender.sendSilverChangedMessage(allCount, currentCount, currentCount - allCount);
    }
  }

  public void setFalseSilver(int count, bool save) {
    int allCount = TotalSilver;
    falseSilver = count;

    if (save) {
      LocalSaver.save();
    }

    int currentCount = TotalSilver;

    if (allCount != currentCount) {
      MessageSender.sendSilverChangedMessage(allCount, currentCount, currentCount - allCount);
    }
  }

  public int getRealSilver() {
    return realSilver;
  }

  public int getRealGold() {
    return realGold;
  }

  public int getFalseSilver() {
    return falseSilver;
  }

  public int getFalseGold() {
    return falseGold;
  }

  /// <summary>
  /// Assigns all four amounts directly, with no save and no change messages.
  /// </summary>
  public void init(int rSilver, int fSilver, int rGold, int fGold) {
    realSilver = rSilver;
    falseSilver = fSilver;
    realGold = rGold;
    falseGold = fGold;
  }
}
