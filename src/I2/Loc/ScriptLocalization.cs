/*
 * Gives code a typed way to fetch translated strings. Every property builds a fixed term key of
 * the form "Group/Name", where the enclosing nested class supplies the group, and hands it to Get,
 * which forwards it to LocalizationManager.GetTermTranslation. Nothing is cached, so each read
 * does a fresh lookup and reflects whatever language is current at that moment. The two shorter
 * Get overloads only fill in defaults, so every path ends in the same three-argument call. Keys
 * are plain string literals, so renaming a property does not change the term it reads.
 */
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// Shortest form: it passes false for right-to-left fixing and 0 as the line length, the
        /// same as calling the three-argument overload with those values.
        /// </summary>
        public static string Get(string Term)
        {
            return Get(Term, false, 0);
        }

        /// <summary>
        /// Passes 0 for the line length, so only FixForRTL differs from the one-argument form.
        /// </summary>
        public static string Get(string Term, bool FixForRTL)
        {
            return Get(Term, FixForRTL, 0);
        }

        /// <summary>
        /// This is the only overload that reaches LocalizationManager. The other two and every
        /// property end here, so a change to lookup behaviour belongs in this method.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL);
        }

        /// <summary>
        /// Terms under the Obtatix group. ConnectionFailed and RequestFailed are separate keys, so
        /// each must exist in the source on its own.
        /// </summary>
        public static class Obtatix
        {
            public static string ConnectionFailed
            {
            	get { return Get("Obtatix/ConnectionFailed");	}
            }

            public static string PleaseCheckYourInternetConnection
            {
            	get { return Get("Obtatix/PleaseCheckYourInternetConnection");	}
            }

            public static string RequestFailed
            {
            	get { return Get("Obtatix/RequestFailed");	}
            }

            public static string ServerNotAvailable
            {
            	get { return Get("Obtatix/ServerNotAvailable");	}
            }

        }

        /// <summary>
        /// Generic dialog labels. Dialog/Loading is a different key from WaitMenu/Loading, so the
        /// two may translate differently even though the property names match.
        /// </summary>
        public static class Dialog
        {
            public static string Continue
            {
            	get { return Get("Dialog/Continue");	}
            }

            public static string Loading
            {
            	get { return Get("Dialog/Loading");	}
            }

            public static string PleaseTryAgain
            {
            	get { return Get("Dialog/PleaseTryAgain");	}
            }

            public static string PleaseWait
            {
            	get { return Get("Dialog/PleaseWait");	}
            }

            public static string TryAgain
            {
            	get { return Get("Dialog/TryAgain");	}
            }

            public static string Warning
            {
            	get { return Get("Dialog/Warning");	}
            }

        }

        /// <summary>
        /// Holds one term, GameCenter/ConnectionFail, which is distinct from the GooglePlay key
        /// behind the property of the same name.
        /// </summary>
        public static class GameCenter
        {
            public static string ConnectionFail
            {
            	get { return Get("GameCenter/ConnectionFail");	}
            }

        }

        /// <summary>
        /// One term, looked up again each time the property is read, as with every property here.
        /// </summary>
        public static class GameController
        {
            public static string SelectNextMap
            {
            	get { return Get("GameController/SelectNextMap");	}
            }

        }

        /// <summary>
        /// Both terms share the GameSelectMenu/ prefix. Adding a term means adding a property with
        /// a matching literal key.
        /// </summary>
        public static class GameSelectMenu
        {
            public static string NextUnlock
            {
            	get { return Get("GameSelectMenu/NextUnlock");	}
            }

            public static string Rank
            {
            	get { return Get("GameSelectMenu/Rank");	}
            }

        }

        /// <summary>
        /// ConnectionFail and ConnectionFailed are two different keys that differ only by their
        /// ending. Picking the wrong property silently reads the other term.
        /// </summary>
        public static class GooglePlay
        {
            public static string Connecting
            {
            	get { return Get("GooglePlay/Connecting");	}
            }

            public static string ConnectionFail
            {
            	get { return Get("GooglePlay/ConnectionFail");	}
            }

            public static string ConnectionFailed
            {
            	get { return Get("GooglePlay/ConnectionFailed");	}
            }

            public static string TokenSaveError
            {
            	get { return Get("GooglePlay/TokenSaveError");	}
            }

        }

        /// <summary>
        /// Largest group. Its Cancel reads Inventory/Cancel, not the NewVersion or NoAds term
        /// behind the property of the same name.
        /// </summary>
        public static class Inventory
        {
            public static string Buy
            {
            	get { return Get("Inventory/Buy");	}
            }

            public static string Cancel
            {
            	get { return Get("Inventory/Cancel");	}
            }

            public static string Equip
            {
            	get { return Get("Inventory/Equip");	}
            }

            public static string Inspect
            {
            	get { return Get("Inventory/Inspect");	}
            }

            public static string ItemsThatMightBeInTheCase
            {
            	get { return Get("Inventory/ItemsThatMightBeInTheCase");	}
            }

            public static string Open
            {
            	get { return Get("Inventory/Open");	}
            }

            public static string PutOn
            {
            	get { return Get("Inventory/PutOn");	}
            }

            public static string Sell
            {
            	get { return Get("Inventory/Sell");	}
            }

            public static string Store
            {
            	get { return Get("Inventory/Store");	}
            }

            public static string TakeOff
            {
            	get { return Get("Inventory/TakeOff");	}
            }

            public static string Unequip
            {
            	get { return Get("Inventory/Unequip");	}
            }

            public static string ViewList
            {
            	get { return Get("Inventory/ViewList");	}
            }

        }

        public static class MainMenu
        {
            public static string Back
            {
            	get { return Get("MainMenu/Back");	}
            }

            public static string Exit
            {
            	get { return Get("MainMenu/Exit");	}
            }

            public static string FindAGame
            {
            	get { return Get("MainMenu/FindAGame");	}
            }

            /// <summary>
            /// Inside MainMenu, the simple name Inventory refers to this property rather than the
            /// sibling Inventory class. Code placed here would need ScriptLocalization.Inventory to
            /// reach the class.
            /// </summary>
            public static string Inventory
            {
            	get { return Get("MainMenu/Inventory");	}
            }

            public static string NoAds
            {
            	get { return Get("MainMenu/NoAds");	}
            }

            public static string Play
            {
            	get { return Get("MainMenu/Play");	}
            }

            public static string PlayWithFriends
            {
            	get { return Get("MainMenu/PlayWithFriends");	}
            }

            public static string ShootingRange
            {
            	get { return Get("MainMenu/ShootingRange");	}
            }

        }

        /// <summary>
        /// Update prompt terms. Cancel here reads NewVersion/Cancel.
        /// </summary>
        public static class NewVersion
        {
            public static string Cancel
            {
            	get { return Get("NewVersion/Cancel");	}
            }

            public static string Download
            {
            	get { return Get("NewVersion/Download");	}
            }

            public static string UpdateAvailable
            {
            	get { return Get("NewVersion/UpdateAvailable");	}
            }

            public static string UpdateIsRequired
            {
            	get { return Get("NewVersion/UpdateIsRequired");	}
            }

        }

        /// <summary>
        /// This class is separate from the MainMenu.NoAds property, which reads MainMenu/NoAds
        /// rather than anything under this group.
        /// </summary>
        public static class NoAds
        {
            public static string Cancel
            {
            	get { return Get("NoAds/Cancel");	}
            }

            public static string DialogText
            {
            	get { return Get("NoAds/DialogText");	}
            }

            public static string DialogTitle
            {
            	get { return Get("NoAds/DialogTitle");	}
            }

            public static string Pay
            {
            	get { return Get("NoAds/Pay");	}
            }

            public static string ThankYou
            {
            	get { return Get("NoAds/ThankYou");	}
            }

        }

        /// <summary>
        /// Fantastic, Fast and Good are fetched one by one. Nothing here orders or lists them
        /// together.
        /// </summary>
        public static class Options
        {
            public static string AimingSensitivity
            {
            	get { return Get("Options/AimingSensitivity");	}
            }

            public static string ChangeNickname
            {
            	get { return Get("Options/ChangeNickname");	}
            }

            public static string Fantastic
            {
            	get { return Get("Options/Fantastic");	}
            }

            public static string Fast
            {
            	get { return Get("Options/Fast");	}
            }

            public static string Good
            {
            	get { return Get("Options/Good");	}
            }

            public static string Quality
            {
            	get { return Get("Options/Quality");	}
            }

        }

        /// <summary>
        /// Photon/PleaseCheckInternetConnection differs from
        /// Obtatix/PleaseCheckYourInternetConnection in both group and wording, so they are
        /// separate entries.
        /// </summary>
        public static class Photon
        {
            public static string ConnectingToServer
            {
            	get { return Get("Photon/ConnectingToServer");	}
            }

            public static string PleaseCheckInternetConnection
            {
            	get { return Get("Photon/PleaseCheckInternetConnection");	}
            }

        }

        /// <summary>
        /// This class shares its name with the MainMenu.PlayWithFriends property, which reads a
        /// different key.
        /// </summary>
        public static class PlayWithFriends
        {
            public static string CreateGame
            {
            	get { return Get("PlayWithFriends/CreateGame");	}
            }

            public static string EnterGameId
            {
            	get { return Get("PlayWithFriends/EnterGameId");	}
            }

            public static string IDIsRequired
            {
            	get { return Get("PlayWithFriends/IDIsRequired");	}
            }

            public static string JoinGame
            {
            	get { return Get("PlayWithFriends/JoinGame");	}
            }

            public static string PublicGame
            {
            	get { return Get("PlayWithFriends/PublicGame");	}
            }

        }

        /// <summary>
        /// CTF and TDM are used as key names exactly as written.
        /// </summary>
        public static class SelectGameType
        {
            public static string ArmsRace
            {
            	get { return Get("SelectGameType/ArmsRace");	}
            }

            public static string CTF
            {
            	get { return Get("SelectGameType/CTF");	}
            }

            public static string SniperDuel
            {
            	get { return Get("SelectGameType/SniperDuel");	}
            }

            public static string TDM
            {
            	get { return Get("SelectGameType/TDM");	}
            }

        }

        /// <summary>
        /// The leading underscore in _players is part of the key, so the term must be stored as
        /// WaitMenu/_players.
        /// </summary>
        public static class WaitMenu
        {
            public static string _players
            {
            	get { return Get("WaitMenu/_players");	}
            }

            public static string FriendlyFireOff
            {
            	get { return Get("WaitMenu/FriendlyFireOff");	}
            }

            public static string Loading
            {
            	get { return Get("WaitMenu/Loading");	}
            }

            public static string Settings
            {
            	get { return Get("WaitMenu/Settings");	}
            }

        }

    }
}
