/*
 * Keeps the player's settings and progress in persistent key-value storage through GamePrefs, one
 * fixed key per value, so reads and writes survive restarts. Several getters write a default the
 * first time they find no key, so the key exists from then on and later HasKey-based checks report
 * it as set. Per-track best times and cars, and per-track ranks, use keys built by appending the
 * track name to a prefix. A track counts as finished once its best-time key exists. Best times are
 * stored as TimeSpan text and parsed back, and GameController and the record windows read and
 * write them through the current-track helpers.
 */
using Assets._AGame;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts
{
    public static class PlayerInfoPrefs
    {
        /// <summary>
        /// Each constant is the storage key of one value; changing a string orphans any data saved
        /// under the old key.
        /// </summary>
        private const string NameKey = "nickKey";
        private const string UniqueGuidKey = "UniqueGuid";
        private const string CurrentCarKey = "CurrentCarKey";
        private const string GameModeKey = "GameModeKey";
        private const string WasGamePlayedKey = "LastTrackPlayedKey";
        private const string CurrentTrackKey = "CurrentTrackKey";
        private const string SeeRanksKey = "SeeRanksKey";

        private const string CarPointsCollectedKey = "CarPointsCollectedKey";
        private const string WasGamePlayedInThisSessionKey = "WasGamePlayedInThisSessionKey";
        private const string WasRateMessageBoxShownKey = "WasRateMessageBoxShownKey";
        private const string HasPlayerAgreedToPolicyKey = "HasPlayerAgreedToPolicyKey";
        private const string GyroScopeSteeringIsOnKey = "GyroScopeSteeringIsOnKey";
        private const string ChosenTrackKey = "ChosenTrackKey";

        /// <summary>
        /// Track names in enum order, Track01 to Track05. GetBestTimeOnTracks walks this list, so a
        /// track missing here never appears in the best-time list even if a record is stored for
        /// it.
        /// </summary>
        public static readonly List<string> AvailableTracks = new List<string>()
        {
          TrackInfo.TrackType.Track01.ToString(),
          TrackInfo.TrackType.Track02.ToString(),
          TrackInfo.TrackType.Track03.ToString(),
          TrackInfo.TrackType.Track04.ToString(),
          TrackInfo.TrackType.Track05.ToString(),
        };

        public static bool GyroScopeSteeringIsOn
        {
            get
            {
                // Writing false through the setter on first read creates the key, so later reads
                // and HasKey checks see a stored value rather than the backend default.
                if (!GamePrefs.HasKey(GyroScopeSteeringIsOnKey))
                {
                    GyroScopeSteeringIsOn = false;
                }

                return GamePrefs.GetBool(GyroScopeSteeringIsOnKey);
            }

            set
            {
                GamePrefs.SetBool(GyroScopeSteeringIsOnKey, value);
            }
        }

        public static int ChosenTrack
        {
            get
            {
                // An unset track is stored as 1 on first read. The value is an int that
                // GameController compares against TrackInfo.TrackType values and uses to index its
                // map and spawn arrays.
                if (!GamePrefs.HasKey(ChosenTrackKey))
                {
                    ChosenTrack = 1;
                }

                return GamePrefs.GetInt(ChosenTrackKey);
            }

            set
            {
                GamePrefs.SetInt(ChosenTrackKey, value);
            }
        }

        /// <summary>
        /// No default is written, so an unset nick reads as an empty string.
        /// </summary>
        public static string Nick
        {
            get
            {
                return GamePrefs.GetString(NameKey);
            }
            set
            {
                GamePrefs.SetString(NameKey, value);
            }
        }

        /// <summary>
        /// The key is the number followed by CarPointsCollectedKey, so part 3 uses
        /// "3CarPointsCollectedKey", distinct from the running total stored under
        /// CarPointsCollectedKey itself. An unset part reads as false.
        /// </summary>
        public static bool GetWasCarPartCollected(int number)
        {
            return GamePrefs.GetBool(number+CarPointsCollectedKey);
        }

        public static void SetWasPartCollected(int number, bool value)
        {
            GamePrefs.SetBool(number + CarPointsCollectedKey, value);
        }

        /// <summary>
        /// Total of collected points. GameController.AddCarPoint increments it with one read
        /// followed by one saved write.
        /// </summary>
        public static int CarPointsCollected
        {
            get
            {
                return GamePrefs.GetInt(CarPointsCollectedKey);
              }
            set
            {
                GamePrefs.SetInt(CarPointsCollectedKey, value);
            }
        }

        public static bool WasGamePlayedInThisSession
        {
            get
            {
                if (!GamePrefs.HasKey(WasGamePlayedInThisSessionKey))
                {
                    WasGamePlayedInThisSession = false;
                }

                return GamePrefs.GetBool(WasGamePlayedInThisSessionKey);
            }
            set
            {
                GamePrefs.SetBool(WasGamePlayedInThisSessionKey,value);
            }
        }

        public static bool HasPlayerAgreedToPolicy
        {
            get
            {
                if (!GamePrefs.HasKey(HasPlayerAgreedToPolicyKey))
                {
                    HasPlayerAgreedToPolicy = false;
                }

                return GamePrefs.GetBool(HasPlayerAgreedToPolicyKey);
            }
            set
            {
                GamePrefs.SetBool(HasPlayerAgreedToPolicyKey, value);
            }
        }

        public static bool WasRateMessageBoxShown
        {
            get
            {
                if (!GamePrefs.HasKey(WasRateMessageBoxShownKey))
                {
                    WasRateMessageBoxShown = false;
                }

                return GamePrefs.GetBool(WasRateMessageBoxShownKey);
            }
            set
            {
                GamePrefs.SetBool(WasRateMessageBoxShownKey, value);
            }
        }

        /// <summary>
        /// Checks only that the key exists, so a nick set to an empty string still counts as
        /// chosen.
        /// </summary>
        public static bool HasNameBeenChoosen()
        {
            return GamePrefs.HasKey(NameKey);
        }

        public static string CurrentCar
        {
            get
            {
                // If no car was ever stored, F1_1 is saved first, so the returned value and the
                // stored key agree from this call on.
                if (!HasCarBeenChoosen())
                {
                    CurrentCar = CarMenuInfo.CarType.F1_1.ToString();
                }

                return GamePrefs.GetString(CurrentCarKey);
            }
            set
            {
                GamePrefs.SetString(CurrentCarKey, value);
            }
        }

        public static string CurrentTrack
        {
            get
            {
                // Same first-read default as CurrentCar, using Track01's name.
                if (!HasTrackBeenChoosen())
                {
                    CurrentTrack = TrackInfo.TrackType.Track01.ToString();
                }

                return GamePrefs.GetString(CurrentTrackKey);
            }
            set
            {
                GamePrefs.SetString(CurrentTrackKey, value);
            }
        }

        private static bool HasCarBeenChoosen()
        {
            return GamePrefs.HasKey(CurrentCarKey);
        }

        private static bool HasTrackBeenChoosen()
        {
            return GamePrefs.HasKey(CurrentTrackKey);
        }

        /// <summary>
        /// TimeSpan.Parse throws on a missing or malformed value, so WasCurrentTrackFinnished must
        /// be true before this runs; RaceFinished checks it before any path that reaches here.
        /// </summary>
        public static TimeSpan GetBestRaceTimeOnCurrentTrack()
        {
            BestRaceInfo bestRaceInfo = GetBestRaceInfoOnTrack(CurrentTrack);
            return TimeSpan.Parse(bestRaceInfo.BestTime);
        }

        /// <summary>
        /// Stores the time with the current car and track, overwriting any earlier record for that
        /// track without comparing; the caller decides whether the time is better.
        /// </summary>
        public static void SetBestRaceInfoOnCurrentTrack(TimeSpan raceTime)
        {
            BestRaceInfo bestRaceInfo = new BestRaceInfo()
            {
                CarType = PlayerInfoPrefs.CurrentCar,
                BestTime = raceTime.ToString(),
                Track = PlayerInfoPrefs.CurrentTrack
            };
            PlayerInfoPrefs.SetBestRaceInfo(bestRaceInfo);
        }
        public static string UniqueGuid
        {
            get
            {
                return GamePrefs.GetString(UniqueGuidKey);
            }
             set
            {
                GamePrefs.SetString(UniqueGuidKey, value);
            }
        }

        public static bool WasGamePlayed
        {
            get
            {
                return GamePrefs.GetBool(WasGamePlayedKey);
            }
            set
            {
                GamePrefs.SetBool(WasGamePlayedKey, value);
            }
        }

        public static bool SeeRanks
        {
            get
            {
                return GamePrefs.GetBool(SeeRanksKey);
            }

            set
            {
                GamePrefs.SetBool(SeeRanksKey, value);
            }
        }

        public static string GameMode
        {
            get
            {
                return GamePrefs.GetString(GameModeKey);
            }

            set
            {
                GamePrefs.SetString(GameModeKey, value);
            }
        }

        /// <summary>
        /// Builds a list with one entry per finished track, in AvailableTracks order. Unfinished
        /// tracks are skipped, so with no records the list is empty. Each entry is a fresh object
        /// whose Track is the name from the list.
        /// </summary>
        public static List<BestRaceInfo> GetBestTimeOnTracks()
        {
            List<BestRaceInfo> bestRaceInfoList = new List<BestRaceInfo>();
            foreach (var trackType in AvailableTracks)
            {
                var bestRaceInfo = new BestRaceInfo();

                if (WasTrackFinnished(trackType))
                {
                    BestRaceInfo info = GetBestRaceInfoOnTrack(trackType);
                    bestRaceInfo.BestTime = info.BestTime;
                    bestRaceInfo.CarType = info.CarType;
                    bestRaceInfo.Track = trackType;

                    bestRaceInfoList.Add(bestRaceInfo);
                }
            }

            return bestRaceInfoList;
        }

        /// <summary>
        /// Reads the two prefixed keys for the track. For an unfinished track both fields hold an
        /// empty string rather than null.
        /// </summary>
        public static BestRaceInfo GetBestRaceInfoOnTrack(string trackType)
        {
            BestRaceInfo bestRaceInfo = new BestRaceInfo();
            bestRaceInfo.Track = trackType;
            bestRaceInfo.BestTime = GamePrefs.GetString("bestTimeOnTrack" + bestRaceInfo.Track);
            bestRaceInfo.CarType = GamePrefs.GetString("bestCarOnTrack" + bestRaceInfo.Track);

            return bestRaceInfo;
        }

        /// <summary>
        /// Reads PlayerPrefs directly rather than through GamePrefs; both use the same storage, so
        /// the result matches GamePrefs.HasKey.
        /// </summary>
        public static bool HasRecordBeatenKey(string trackType)
        {
           return PlayerPrefs.HasKey("wasRankBeaten" + trackType);
        }

        public static RankInfo GetRankInfo(string trackType)
        {
            RankInfo rankInfo = new RankInfo();
            rankInfo.Rank = GamePrefs.GetInt("Rank" + trackType);
            // With no stored flag the rank counts as beaten; otherwise the stored flag is used.
            // Rank reads 0 when never set.
            if (!HasRecordBeatenKey(trackType))
            {
                rankInfo.wasRankBeaten = true;
            }
            else
            {
                rankInfo.wasRankBeaten = GamePrefs.GetBool("wasRankBeaten"+trackType);
            }

            return rankInfo;
        }

        public static void SetRankInfo(string trackType, RankInfo rankInfo)
        {
            // Both values are written together, so after the first call HasRecordBeatenKey is true
            // for the track.
            GamePrefs.SetInt("Rank"+trackType, rankInfo.Rank);
            GamePrefs.SetBool("wasRankBeaten"+ trackType, rankInfo.wasRankBeaten);
        }

        public static void SetBestRaceInfo(BestRaceInfo bestRaceInfo)
        {
            GamePrefs.SetString("bestTimeOnTrack"+bestRaceInfo.Track, bestRaceInfo.BestTime);
            GamePrefs.SetString("bestCarOnTrack"+bestRaceInfo.Track, bestRaceInfo.CarType);
        }

        /// <summary>
        /// Finished means a best-time key exists for the track, whatever its contents.
        /// </summary>
        private static bool WasTrackFinnished(string track)
        {
            return GamePrefs.HasKey("bestTimeOnTrack" + track);
        }

        /// <summary>
        /// Same test applied to CurrentTrack; reading CurrentTrack may store its Track01 default
        /// first.
        /// </summary>
        public static bool WasCurrentTrackFinnished()
        {
            return GamePrefs.HasKey("bestTimeOnTrack" + CurrentTrack);
        }

    }
}
