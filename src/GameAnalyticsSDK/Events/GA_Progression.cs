/*
 * Turns progression events with one to three hierarchy levels and an optional integer score into
 * calls on GA_Wrapper. Each public overload fills in the levels it does not take with null and
 * forwards to one private method. It passes the score as a nullable int, so the overloads without
 * a score pass null. That private method then picks the wrapper call that carries a score or the
 * one that does not.
 */
using System.Collections;
using System.Collections.Generic;

namespace GameAnalyticsSDK.Events
{
  public static class GA_Progression
  {
    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        IDictionary<string, object> fields)
    {
      CreateEvent(progressionStatus, progression01, null, null, null, fields);
    }

    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        string progression02, IDictionary<string, object> fields)
    {
      CreateEvent(progressionStatus, progression01, progression02, null, null, fields);
    }

    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        string progression02, string progression03, IDictionary<string, object> fields)
    {
      CreateEvent(progressionStatus, progression01, progression02, progression03, null, fields);
    }

    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        int score, IDictionary<string, object> fields)
    {
      // The int score converts implicitly to int? here, so CreateEvent sees a value even when the
      // score is 0.
      CreateEvent(progressionStatus, progression01, null, null, score, fields);
    }

    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        string progression02, int score, IDictionary<string, object> fields)
    {
      CreateEvent(progressionStatus, progression01, progression02, null, score, fields);
    }

    public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, 
        string progression02, string progression03, int score, IDictionary<string, object> fields)
    {
      CreateEvent(progressionStatus, progression01, progression02, progression03, score, fields);
    }

    /// <summary>
    /// The levels are passed through unchecked, so any null checks or validation of progression01
    /// are left to GA_Wrapper.
    /// </summary>
    private static void CreateEvent(GAProgressionStatus progressionStatus, string progression01, 
        string progression02, string progression03, int? score, IDictionary<string, object> fields)
    {
      // A score of 0 still has a value and takes the scored call; only the three overloads without
      // a score reach the else branch.
      if (score.HasValue)
      {
        Wrapper.GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, progression02,
          progression03, score.Value, fields);
      }
      else
      {
        Wrapper.GA_Wrapper.AddProgressionEvent(progressionStatus, progression01, progression02,
          progression03, fields);
      }
    }
  }
}
