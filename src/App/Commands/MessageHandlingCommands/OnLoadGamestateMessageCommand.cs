/*
 * Applies the initial game state message to several models. The work is spread over frames in a
 * coroutine, so the command is retained until the end. In order, it parses feature overrides and
 * settings, has the player info parsed through a signal, and handles any pending reconnect to a
 * table or tournament. It then applies extras and personalized cue bonuses and queues external
 * invitations. Finally it dispatches the raw message, so listeners of that last signal see the
 * models already updated.
 */
using System;
using System.Collections;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Cup;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnLoadGamestateMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public GameStateResultSignal GameStateResultSignal { get; set; }
        [Inject]
        public ParsePlayerInfoSignal ParsePlayerProfileSignal { get; set; }
        [Inject]
        public SettingsModel SettingsModel { get; set; }
        [Inject]
        public LobbyNotificationManagerModel LobbyNotificationManager { get; set; }
        [Inject]
        public TryReconnectToTableSignal ReconnectToTableSignal { get; set; }
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }
        [Inject]
        public ReconnectToTournamentSignal ReconnectToTournamentSignal { get; set; }
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject]
        public ShopModel ShopModel { get; set; }
        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }
        [Inject]
        public FeaturesParsedSignal FeaturesParsedSignal { get; set; }

        public override void Execute()
        {
            // Paired with Release at the end of AsyncParse; without it the command could be
            // released while the coroutine still runs.
            Retain();
            CoroutineRunner.StartCoroutine(AsyncParse());
        }
        

        private IEnumerator AsyncParse()
        {
            // Each end-of-frame wait splits the parsing into parts across frames, and they always
            // run in this order.
            yield return new WaitForEndOfFrame();

            JSON json = new JSON(MessageParams);

            ParseFeatureAvailabilityOverrides(json);

            ParseSettings(json);

            yield return new WaitForEndOfFrame();

            // The player profile is parsed before the reconnect data and extras are handled.
            ParsePlayerProfileSignal.Dispatch(json);

            yield return new WaitForEndOfFrame();
            ParseReconnectData(json);
            yield return new WaitForEndOfFrame();

            ParseExtras(json);
            ParsePersonalizedCues(json);

            EnqueueInvitations(json);

            yield return new WaitForEndOfFrame();

            // The raw string, not the parsed JSON, is sent so that listeners can parse it again
            // themselves.
            GameStateResultSignal.Dispatch(MessageParams);

            Release();
        }

        private void ParseFeatureAvailabilityOverrides(JSON json)
        {
            // Overrides from an earlier game state are cleared first, so a message without the
            // field leaves none behind.
            FeaturesAvailabilityModel.ClearAvailabilityOverrides();

            if (!json.HasField(FeaturesAvailabilityModel.FeaturesOverrideFieldName))
            {
                // The early return also skips FeaturesParsedSignal, which is dispatched only when
                // overrides are present.
                return;
            }

            JSON features = json[FeaturesAvailabilityModel.FeaturesOverrideFieldName];
            foreach (var featureName in features.keys)
            {
                // A feature is enabled only when its value is exactly 1; 0, 2 or any other number
                // turns it off.
                FeaturesAvailabilityModel.AddFeatureOverride(featureName, features.GetField(featureName).n == 1);
            }

            FeaturesParsedSignal.Dispatch();
        }

        private void ParseReconnectData(JSON json)
        {
            // The reconnected flag makes this run at most once per model, so later game state
            // messages do not start a second reconnect.
            if (json.HasField("current_game") && !PlayerGamestateModel.reconnected)
            {
                PlayerGamestateModel.reconnected = true;
                JSON current_game = json["current_game"];
                string locationId = current_game["location_id"].str;
                // The numeric game mode is truncated to int and cast to the enum; values outside
                // the handled cases fall to the warning in default.
                ServerTableTypes gameMode = (ServerTableTypes)(int)current_game["game_mode"].n;
                JSON locationData = current_game["location_data"];



                switch (gameMode)
                {                    
                    case ServerTableTypes.OneOnOne:
                    case ServerTableTypes.Challenge:
                        PlayerGamestateModel.reconnected = true;
                        int opponentId = (int)locationData["opponent_id"].n;

                        GameTypes game = GameTypesHelper.GetTypeEnum(locationData["game_id"].str);
                        int tableId = (int)locationData["table_id"].n;
                        // The match type defaults to Regular, and only the Challenge game mode
                        // changes it to Challenge.
                        MatchTypes matchType = MatchTypes.Regular;
                        if (gameMode == ServerTableTypes.Challenge)
                        {
                            matchType = MatchTypes.Challenge;
                        }

                        // A table reconnect is dispatched only when a location id is present;
                        // otherwise nothing happens for this mode.
                        if (locationId != string.Empty)
                        {
                            var reconnectVo = new ReconnectToTableVO(locationId, opponentId, game, tableId, matchType);
                            ReconnectToTableSignal.Dispatch(reconnectVo);
                        }

                        break;
                    case ServerTableTypes.Tournament:
                        GameTypes tournamentGame = GameTypesHelper.GetTypeEnum(locationData["game_id"].str);
                        int configId = (int)locationData["config_id"].n;
                        var reconnectVoTournament = new ReconnectToTournamentVO(locationId, tournamentGame, configId);
                        ReconnectToTournamentSignal.Dispatch(reconnectVoTournament);
                        break;
                    default:
                        Debug.LogWarningFormat("ParseReconnectData: unsupported game mode: {0}", gameMode);
                        break;
                }

            }

            // With only "current_table" present, the flag is set without dispatching any
            // reconnect.
            if (json.HasField("current_table") && !PlayerGamestateModel.reconnected)
            {
                PlayerGamestateModel.reconnected = true;
            }
        }

        private void ParseSettings(JSON json)
        {
            try
            {
                // Each setting is updated only if its field is present, and a value greater than 0
                // means enabled; missing fields keep their current values.
                if (json.HasField("settings"))
                {
                    JSON settingsData = json["settings"];

                    if (settingsData.HasField("chat_enabled"))
                    {
                        SettingsModel.ChatEnabled.Value = (settingsData.GetField("chat_enabled").n > 0);
                    }

                    if (settingsData.HasField("music_enabled"))
                    {
                        SettingsModel.MusicEnabled.Value = (settingsData.GetField("music_enabled").n > 0);
                    }

                    if (settingsData.HasField("sound_enabled"))
                    {
                        SettingsModel.SoundEnabled.Value = (settingsData.GetField("sound_enabled").n > 0);
                    }

                    if (settingsData.HasField("auto_reconnect_enabled"))
                    {
                        SettingsModel.AutoReconnectEnabled.Value = (settingsData.GetField("auto_reconnect_enabled").n > 0);
                    }

                    if (settingsData.HasField("left_hand"))
                    {
                        SettingsModel.LeftHand.Value = (settingsData.GetField("left_hand").n > 0);
                    }
                }
            }
            catch
            {
                // An exception skips any settings not yet applied and is logged instead of
                // stopping the parse.
                Debug.LogError("OnLoadGamestateMessageCommand parse settings");
            }
        }

        private void EnqueueInvitations(JSON json)
        {
            if (!json.HasField("active_invitations"))
            {
                return;
            }

            JSON jsonInvitations = json["active_invitations"];

            for (int i = 0; i < jsonInvitations.Count; i++)
            {
                JSON invitation = jsonInvitations[i];
                // An invitation counts as external when its "external" value is non-zero; only
                // those are queued and the others are ignored.
                bool isExternal = Math.Abs(invitation.GetField("external").n) > double.Epsilon;

                if (isExternal)
                {
                    LobbyNotificationManager.EnqueueNotification(InviteFromOponentNotification.FromJSON(invitation));
                }
            }
        }

        private void ParseExtras(JSON json)
        {
            if (!json.HasField("extras"))
            {
                return;
            }

            JSON extras = json["extras"];
            // A missing field defaults to 0, which leaves the flag false and the prize at 0.
            int mobileMigrationRewarded = extras.HasField("mobile_migration_prize_rewarded") ?
                (int)extras.GetField("mobile_migration_prize_rewarded").n : 0;
            int shouldShowWarmupBonus = extras.HasField("should_show_warmup_bonus") ?
                (int)extras.GetField("should_show_warmup_bonus").n : 0;
            int firstMatchPrize = extras.HasField("first_match_prize") ?
                (int)extras.GetField("first_match_prize").n : 0;

            // The flags are true only for an exact 1.
            PlayerGamestateModel.ExtrasModel.MobileMigrationRewarded = mobileMigrationRewarded == 1;
            PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = shouldShowWarmupBonus == 1;
            PlayerGamestateModel.ExtrasModel.FirstMatchPrize = firstMatchPrize;
        }

        /// <summary>
        /// Sets per-cue bonuses and levels on the shop's cue items from the "personalized_cues"
        /// list.
        /// </summary>
        private void ParsePersonalizedCues(JSON json)
        {
            if (!json.HasField("personalized_cues"))
            {
                return;
            }

            var personalizedCues = json["personalized_cues"];

            foreach (JSON personalizedCue in personalizedCues.list)
            {
                string id = personalizedCue.HasField("id") ? personalizedCue["id"].str : string.Empty;
                // Bonuses are rounded to two decimals, so a power of 1.237 becomes 1.24; a missing
                // field gives 0.
                double power = personalizedCue.HasField("power") ? Math.Round(personalizedCue["power"].n, 2) : 0;
                double spin = personalizedCue.HasField("spin") ? Math.Round(personalizedCue["spin"].n, 2) : 0;
                // The "aim" field is stored as the cue's RulerBonus.
                double ruler = personalizedCue.HasField("aim") ? Math.Round(personalizedCue["aim"].n, 2) : 0;
                // The level is rounded to the nearest whole number before the cast; a missing
                // field gives level 0.
                int level = personalizedCue.HasField("lvl") ? (int)Math.Round(personalizedCue["lvl"].n) : 0;

                ShopCueItemVO cueModel = ShopModel.cueShopItemsModel.Get(id);
                // Cues the shop model cannot find are skipped.
                if (cueModel != null)
                {
                    cueModel.PowerBonus = power;
                    cueModel.SpinBonus = spin;
                    cueModel.RulerBonus = ruler;
                    cueModel.Level = level;
                }
            }
        }
    }
}
