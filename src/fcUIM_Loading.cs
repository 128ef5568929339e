/*
 * Runs the loading screen between game scenes. Entering the scene closes or hides the overlays,
 * the first Update starts preloading several UI prefabs, and later Updates move the progress bar.
 * Once preloading completes, it picks the next UI screen. The next screen is nickname entry for a
 * player not yet created, hero creation when the player hero uid is 0, and the main screen unless
 * the previous scene was a battle. Otherwise it is a stage part or the raid screen, chosen by the
 * selected mission's type. Closing the scene restores the chat button, releases the logo texture
 * and unloads unused assets.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class fcUIM_Loading : fcUIScene
{
    UIProgressBar _progress;
    UITexture _logo_image;

    /// <summary>
    /// Set by _ChangeScene so the next Update starts the preload once instead of reading progress.
    /// </summary>
    bool _is_preload_start;

    public bool p_is_loading
    {
        get
        {
            return fcSingleton<fcUIManager>.Instance.p_loading.p_is_loading;
        }
    }

    void Awake()
    {
        Time.timeScale = 1f;

        fcGameObject.FindComponent<UIProgressBar>(gameObject, "Progress", ref _progress, false);
        _progress.value = 0f;

        fcGameObject.FindComponent<UITexture>(gameObject, "Logo", ref _logo_image, false);
    }

    public override void _ChangeScene(int iPartType)
    {
        // Preloading is deferred to the next Update rather than started here.
        _is_preload_start = true;

        fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
        _progress.value = 0;

        // Open chat is toggled closed, and a visible reward popup or talk box is hidden, so none
        // of them stays over the loading screen.
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }

        if (fcSingleton<fcUIManager>.Instance.p_reward_popup.p_is_show)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(false);
        }

        // After a battle, when no tutorial is running, the chat button is shown again. The
        // argument is always true here because the condition has already checked the tutorial.
        if (fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && !fcSingleton<fcTutorialManager>.Instance.p_is_running)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(!fcSingleton<fcTutorialManager>.Instance.p_is_running);
            fcSingleton<fcUIManager>.Instance.p_chat.ChangeToggleButtonSprite();
        }

        if (fcSingleton<fcUIManager>.Instance.p_talk_box.p_is_show)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();
        }
    }

    public override void _CloseScene()
    {
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);

        // The logo is released and its preload removed only when a texture was set.
        if (_logo_image.mainTexture != null)
        {
            _logo_image.mainTexture = null;

            fcSingleton<fcResourceManager>.Instance.RemovePreload("Logo.png");
        }

        Resources.UnloadUnusedAssets();
    }

    void _PreloadStart()
    {
        _progress.value = 0.0f;
        fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIM_Main.prefab");
        fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIM_HeroInfo_Scene_Equip.prefab");
        fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIM_HeroInfo_Scene_SkillStone.prefab");
        fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIM_HeroInfo_Scene_Smithing.prefab");

        // The resource manager loads the queued prefabs. Update polls its counters and
        // IsPreloadComplete.
        fcSingleton<fcResourceManager>.Instance.StartPreload();
    }

    void Update()
    {
        // The first frame after _ChangeScene starts the preload, and every later frame updates the
        // progress.
        if (_is_preload_start == true)
        {
            _is_preload_start = false;
            _PreloadStart();
        }
        else
        {
            // The bar shows completed over total, so 2 complete of 4 total gives 0.5.
            _progress.value = fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount;

            if (!fcSingleton<fcResourceManager>.Instance.IsPreloadComplete())
            {
                return;
            }

            // When preloading is complete, tutorial updates are re-enabled and the loading
            // indicator is hidden before one scene change is chosen below.
            fcSingleton<fcTutorialManager>.Instance.p_update_tutorial = true;

            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10f);

            // The created flag is set before switching to nickname entry, so the next load goes on
            // to the hero checks.
            if (!fcSingleton<fcPlayerInfo>.Instance.p_is_created_player)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_is_created_player = true;
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_NickName, 0);
            }
            else
            {
                // A player hero uid of 0 routes to hero creation before any other screen.
                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == 0)
                {
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_CreateHero, 0);
                }
                else
                {
                    // Only a return from battle goes back to a stage view. Any other previous
                    // scene lands on the main screen.
                    if (fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
                    {
                        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
                    }
                    else
                    {
                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null)
                        {
                            // When match game mode is off and the party number is 0 or less, a
                            // pending main-quest flag or a current quest sends the player to the
                            // main screen instead. The main-quest flag is cleared as it is read,
                            // so it applies only once.
                            if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode)
                                && fcSingleton<fcPartyManager>.Instance.p_party_info._no <= 0)
                            {
                                bool reTut = false;

                                //메인 퀘스트는 체크 후 끔 
                                if (fcSingleton<fcMainQuestManager>.Instance.p_go_main)
                                {
                                    reTut = true;
                                    fcSingleton<fcMainQuestManager>.Instance.p_go_main = false;
                                }

                                //현재 진행 중인 특정 퀘스트가 있으면 재시작 (미션 종류 상관 X)
                                if (fcSingleton<fcQuestManager>.Instance.CheckCurQuest())
                                {
                                    reTut = true;
                                }

                                if (reTut)
                                {
                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);

                                    return;
                                }
                            }

                            // A Normal mission needs a selected stage above 0. With stage 0, a
                            // Normal mission falls through the other type checks to part 1.
                            if (fcSingleton<fcPlayerInfo>.Instance.p_select_stage > 0 &&
                                fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3); //노멀					
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                            {
                                // Battle zone missions branch on sub type. Non-PVP zones reuse the
                                // normal stage part, guild battle zones rebuild the mission from
                                // the guild's continent, and the rest go to part 4.
                                if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
                                {
                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3); //노멀
                                }
                                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
                                {
                                    fcOtherData.fcGuildMatchMapInfo bmmi = null;
                                    // If the guild's continent has no guild match map, or its
                                    // mission data is missing, Update returns without any scene
                                    // change.
                                    if (!fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key, out bmmi))
                                    {
                                        return;
                                    }

                                    fcDataInfoMission gmmid = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(bmmi._guildmatch_key, fcE_DATAINFO_TYPE.Mission);
                                    if (gmmid == null)
                                    {
                                        return;
                                    }

                                    // The guild match mission replaces the selected mission, and a
                                    // reservation is set before part 11 opens.
                                    fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(gmmid);
                                    fcSingleton<fcUIManager>.Instance.SetReservationScene();

                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 11); //길드매치
                                }
                                else
                                {
                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 4); //지역길드
                                }
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Treasure)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 13); //보물찾기	
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 7); //일일던전	
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Raid, 0);
                                // The raid UI is told whether the player is in a party, meaning a
                                // party number above 0.
                                fcSingleton<fcUIManager>.Instance.p_raid_ui.SetData(fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0 ? true : false);
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss)
                            {
                                // The boss slot is the stage level modulo 200, so level 203 gives
                                // slot 3. An empty slot opens part 1 and a filled one opens part
                                // 5.
                                ObscuredInt bossIdx = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stage_level % 200;
                                if (fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._boss_info[bossIdx] == null)
                                {
                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
                                }
                                else
                                {
                                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 5);
                                }
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 8); //전장		
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 9); //훈련장			
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 11); //길드매치
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 10); //끝없는심연
                            }
                            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
                            {
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 12);
                            }
                            else
                            {
                                // Unlisted mission types fall back to stage part 1, and so does a
                                // missing selected mission in the branch below.
                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
                            }
                        }
                        else
                        {
                            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
                        }
                    }
                }
            }
        }
    }
}
