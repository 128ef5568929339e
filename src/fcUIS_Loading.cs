/*
 * Runs the loading screen as a state machine. Version files download first, then the maintenance
 * and client-update checks run, then it waits for the download queue to empty. After that it loads
 * bundles, runs a background data load, and downloads game text before switching to the login
 * scene. Update polls the current state every frame to set the progress bar and labels, and to
 * move from Resouce to DataLoad and from DataLoad to Language. Download and message-box callbacks
 * move the other stages forward. The data-loading thread fills _data_loader while the main thread
 * only reads its _load_progress. Most failures show a message whose OK quits the application.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

public class fcUIS_Loading : fcUIScene {
    /// <summary>
    /// Stages run in order: Down, then Resouce, then DataLoad, then Language. _load_state starts at
    /// Down, the zero value.
    /// </summary>
    private enum S_Loading_State {
        Down = 0,
        Resouce,
        DataLoad,
        Language,
        Error
    }

    private UISlider _progress;

    private UILabel _system_message;

    //text
    private UILabel _count_label;
    private UILabel _size_label;
    private UILabel _persent_label;


    /// <summary>
    /// The thread is created in Awake but started only in the Resouce stage, after the effect,
    /// emoticon and sound lists load.
    /// </summary>
    private fcDataLoading _data_loader = new fcDataLoading();
    private Thread _data_load_thread;
    private bool _data_load_complete;

    /// <summary>
    /// These three fields drive the animated dots on the system message: elapsed real time is
    /// summed, and _count counts the dots added since the last reset.
    /// </summary>
    private DateTime _update_time;
    private double _update_time_sum;
    private int _count;

    /// <summary>
    /// Holds the message without dots so the animation can restore it.
    /// </summary>
    private string _temp_message = string.Empty;
    private bool _error;

    private fcUIS_Loading.S_Loading_State _load_state;

    private GameObject _go_progress;

    private bool _is_movie_play;

    private void Awake() {
        fcGameObject.FindComponent<UILabel>(
            base.gameObject, "SystemMessage_Label", ref _system_message);
        _system_message.text = string.Empty;

        //text
        fcGameObject.FindComponent<UILabel>(
            base.gameObject, "Count_Label", ref _count_label);
        fcGameObject.FindComponent<UILabel>(
            base.gameObject, "Size_Label", ref _size_label);
        fcGameObject.FindComponent<UILabel>(
            base.gameObject, "Persent_Label", ref _persent_label);

        //progress
        fcGameObject.FindComponent<UISlider>(
            base.gameObject, "Progress", ref _progress);
        _progress.value = 0.0f;

        _go_progress = fcGameObject.FindChild(base.gameObject, "Foreground");

        string version = string.Empty;
        // An empty version hides the version label; otherwise the version is stored in
        // s_bundle_version and shown as "Ver. " plus the version.
        version = fcGetPhoneStatus.GetVersion();

        if (version != string.Empty) {
            fcVersionInfo.s_bundle_version = version;
            fcSingleton<fcUIManager>.Instance.SetUILabel(
                base.gameObject, "Ver_Label", "Ver. " + fcVersionInfo.s_bundle_version, false);
        }
        else {
            fcGameObject.FindChild(base.gameObject, "Ver_Label").SetActive(false);
        }

        _data_load_thread = new Thread(_data_loader.Loading);
        _data_load_complete = false;
    }

    private void Start() {
        // The warning shows only when the low-memory flag is set and its check flag is not. OK
        // records OK_LowMemory and continues, while any other answer quits.
        if (fcSingleton<fcUserConfig>.Instance._game_low_memory &&
            !fcSingleton<fcUserConfig>.Instance._game_low_memory_check) {
            // caution low-memory 경고창을 보여준다
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                "GT_Caution_LowMemory", fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                (confirm_type) => {
                    if (confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
                        fcGameConfig.Set("OK_LowMemory", true);

                        Start_Loading();
                    }
                    else {
                        // application quit
                        Application.Quit();

                        return;
                    }
                });
        }
        else {
            Start_Loading();
        }
    }

    private void Start_Loading() {
        this.PrintSystemMessage(fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_0"));

        // The first version file is downloaded with _SetVersionInfo as its callback. That callback
        // chains any further version files before the checks run.
        fcDownloadManager.Instance.AddDown(
                new fcDownInfo(fcJalvetixSDK.GetVerTextName(),
                        fcDownloadManager.WEB_URL + fcJalvetixSDK.GetVerTextName(),
                        new DownCallback(this._SetVersionInfo)));

        _load_state = fcUIS_Loading.S_Loading_State.Down;
    }

    public override void _ChangeScene(int iPartType) {
    }

    public override void _CloseScene() {
    }

    private void Update() {
        // All three labels are cleared every frame, so only the bundle-download branch below fills
        // them.
        this._count_label.text = string.Empty;
        this._size_label.text = string.Empty;
        this._persent_label.text = string.Empty;

        float fpsum = 0.0f;

        // Once at least a second has been summed, a dot is added if the message is not empty. On
        // the fourth tick the base message returns: "Loading", "Loading .", "Loading . .",
        // "Loading . . .", then "Loading" again. The animation stops while _error is true.
        if (this._error == false) {
            TimeSpan times = DateTime.Now - this._update_time;
            // _update_time starts at its default value, so the first sum is very large and the
            // first dot tick fires at once.
            this._update_time = DateTime.Now;

            this._update_time_sum += times.TotalSeconds;

            if (this._update_time_sum >= 1.0) {
                if (this._system_message.text != string.Empty) {
                    if (this._count >= 3) {
                        this._count = 0;
                        this._system_message.text = this._temp_message;
                    }
                    else {
                        this._system_message.text += " .";
                        this._count++;
                    }
                }

                this._update_time_sum = 0.0;
            }
        }

        // progress
        if (this._load_state == S_Loading_State.Down) {
            // The Down stage shows the download manager's progress, which covers the version files
            // and the queued downloads.
            this._SetProgress(fcDownloadManager.Instance.p_fProgress);
        }
        else if (this._load_state == S_Loading_State.Resouce) {
            // Effect, emoticon and sound lists must load before the data thread starts; if any
            // fails, the error is shown (OK quits) and the thread is never started.
            if (fcSingleton<fcResourceManager>.Instance.IsBundleLoadComplete()) {
                WebApiValrelioLogPacket.Log_ResDown_End();
                this._SetProgress(0.0f);

                this._load_state = S_Loading_State.DataLoad;
                this.PrintSystemMessage(fcSingleton<fcGameText>.Instance.GetText("GT_GameData_Loading"));

                // If any of these lists fails, the state is already DataLoad but the thread never
                // starts. _data_loader._load_progress is then the only thing that could end that
                // stage.
                if (!fcSingleton<fcEffectManager>.Instance.LoadDataEffectList()) {
                    this._ShowError("GT_Web_Down_Error_GameData");
                    return;
                }

                if (!fcSingleton<fcUIManager>.Instance.LoadDataEmoticonList()) {
                    this._ShowError("GT_Web_Down_Error_GameData");
                    return;
                }

                if (!fcSingleton<fcSoundManager>.Instance.LoadDataSoundList()) {
                    this._ShowError("GT_Web_Down_Error_GameData");
                    return;
                }

                this._data_load_complete = false;
                this._data_load_thread.Priority = ThreadPriority.Normal;
                this._data_load_thread.Start();
            }
            else {
                if (fcSingleton<fcResourceManager>.Instance.m_is_download == false) {
                    // When bundles are loading rather than downloading, the bar shows finished
                    // files plus the current file's fraction, over the total. For example, 3 done
                    // with the current one half done out of 10 gives 0.35. A total of 0 yields NaN
                    // or infinity, which _SetProgress turns into 0 or 1.
                    fpsum = (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount +
                             fcSingleton<fcResourceManager>.Instance.m_fProgress) /
                             fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount;

                    this._SetProgress(fpsum);
                }

                else {
                    // The loading movie plays at most once per stored config:
                    // SaveDownloadMovieEnd(true) makes the first check false afterwards.
                    // _is_movie_play stays true until the movie's end callback clears it.
                    if (fcSingleton<fcUserConfig>.Instance.p_download_movie_end == false &&
                        this._is_movie_play == false) {
                        // Set before Init: a clip that can't be loaded ends (and clears it) at once.
                        this._is_movie_play = true;
                        fcSingleton<fcUIManager>.Instance.p_movie.Init(
                                "Loading.mp4",
                                () => { this._is_movie_play = false; },
                                true);
                        fcSingleton<fcUIManager>.Instance.p_movie.SetPanelDepth(19);

                        fcSingleton<fcUserConfig>.Instance.SaveDownloadMovieEnd(true);
                    }

                    // While downloading, the bar shows only m_fProgress, while the labels below
                    // show file counts and sizes.
                    this._SetProgress(fcSingleton<fcResourceManager>.Instance.m_fProgress);

                    this._count_label.text = "("
                            + fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount + "/"
                            + fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount + ")";
                    if (fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount > 0) {
                        if (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount > 0) {
                            // The percentage counts finished files, not bytes. For example, 100 /
                            // 16 × 4 = 25.00 %. With no finished files it shows "0 %", and with a
                            // total of 0 the label stays empty.
                            var persent = (100.0f / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount)
                                    * fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount;
                            this._persent_label.text = persent.ToString("F2") + " %";
                        }
                        else {
                            this._persent_label.text = "0 %";
                        }
                    }

                    if (fcSingleton<fcResourceManager>.Instance.m_file_size > 0) {
                        // The downloaded size is estimated as total size × the bar value. For
                        // example, 200 MB × 0.25 shows 50 MB of 200 MB.
                        var down_size = fcSingleton<fcResourceManager>.Instance.m_file_size * this._progress.value;
                        this._size_label.text = fcSingleton<fcGameText>.Instance.GetTransFileSize((long)down_size) + "/"
                                + fcSingleton<fcGameText>.Instance.GetTransFileSize(fcSingleton<fcResourceManager>.Instance.m_file_size);
                    }
                }
            }
        }
        else if (this._load_state == S_Loading_State.DataLoad) {
            // Completion is noticed on one frame and acted on in the next, once _load_progress
            // reaches 1.
            this._SetProgress(this._data_loader._load_progress);

            if (!this._data_load_complete) {
                if (this._data_load_complete == false && this._data_loader._load_progress >= 1.0f) {
                    this._data_load_complete = true;
                }
            }
            else {
                fcSingleton<fcMainQuestManager>.Instance.Init();

                WebApiValrelioLogPacket.Log(
                        WebApiValrelioLogPacket.WebLogType.Data_Load);

                // The state changes to Language before the text download starts, so this block
                // runs only once.
                this._load_state = S_Loading_State.Language;

                // A language listed as unsupported falls back to ENG before the game text is
                // requested.
                if (fcSingleton<fcDataManager>.Instance._other_data._not_supprt_language_list.Contains(
                                minoNiaerviceType.LANGUAGE_TYPE)) {
                    minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.ENG;
                }

                fcJalvetixSDK.ReqJalvetixProfuctList();

                fcVersionInfo.Info_GameTextDown(this._StartLanguageCallback);
            }
        }
        else if (this._load_state == S_Loading_State.Language) {
            // During the text download the bar follows the download manager again.
            this._SetProgress(fcDownloadManager.Instance.p_fProgress);
        }
    }

    /// <summary>
    /// Reloads text, then game data text, then refreshes resources. A failure at either load shows
    /// an OK-only box with no callback and skips the later steps.
    /// </summary>
    private void _SetLanguage() {
        string URL = string.Empty;
        if (!fcSingleton<fcGameText>.Instance.ReloadText(out URL)) {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText(
                    "GT_TextDownFailed", fcE_MESSAGE_BOX_TYPE.OK);

            return;
        }

        if (!fcSingleton<fcDataManager>.Instance.LoadGameDataText()) {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText(
                    "GT_TextDownFailed", fcE_MESSAGE_BOX_TYPE.OK);

            return;
        }

        fcSingleton<fcResourceManager>.Instance.Refresh();
    }

    /// <summary>
    /// Without a playing movie, the scene goes to login at once. Otherwise the progress bar is
    /// hidden, skipping is enabled, and the movie's end callback changes the scene instead.
    /// </summary>
    private void _StartLanguageCallback(fcDownInfo downInfo, bool bError) {
        this._SetLanguage();

        fcSingleton<fcLocalFileManager>.Instance.DataSave(downInfo);

        // 다운로드가 실행하지 않았거나 빠르게 minimovie를 보여줄 경우
        if (this._is_movie_play == false) {
            fcSingleton<fcGameManager>.Instance.ChangeScene(
                    fcE_GAMESCENE_TYPE.LoginScene);
        }

        else {
            // loading uis에 촬영된 프로그래스바 삭제
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(
                    this.gameObject, "Progress", false);
            fcSingleton<fcUIManager>.Instance.p_movie.SetSkipOn(0.1f);
            fcSingleton<fcUIManager>.Instance.p_movie.p_end_play_cb = () => {
                fcSingleton<fcGameManager>.Instance.ChangeScene(
                        fcE_GAMESCENE_TYPE.LoginScene);
            };
        }
    }

    /// <summary>
    /// Only a new message resets the dots and the error flag. Repeating the current message changes
    /// nothing, not even _error.
    /// </summary>
    public void PrintSystemMessage(string Message, bool error = false) {
        if (this._temp_message != Message) {
            this._system_message.text = Message;
            this._temp_message = Message;
            this._count = 0;
            this._error =  error;
        }
    }

    // Version 정보를 Load한다.
    private void _SetVersionInfo(fcDownInfo downInfo, bool bError) {
        // A failed version download shows a quit-only error and stops the chain.
        if (bError) {
            this._ShowError("GT_Web_Down_Error_Ver");
            return;
        }

        // Downloads are stopped here and restart only when another version file is chained or when
        // _CheckClientUpdate starts the queue.
        fcDownloadManager.Instance.DownStop();

        // The text encoding is detected from the downloaded bytes before decoding.
        System.Text.Encoding type = fcResourceUtil.GetEncodingType(downInfo._data_byte);

        fcVersionInfo.LoadInfo(type.GetString(downInfo._data_byte), downInfo._file_name);
        
        // A version file may name a next file. That file is queued with this same callback and the
        // name is cleared, so the chain ends at the first file that names none.
        if(fcVersionInfo.s_next_ver_name.Length > 0)
        {
            fcDownloadManager.Instance.DownStart();

            fcDownloadManager.Instance.AddDown(
                new fcDownInfo(fcVersionInfo.s_next_ver_name,
                        fcDownloadManager.WEB_URL + fcVersionInfo.s_next_ver_name,
                        this._SetVersionInfo));

            fcVersionInfo.s_next_ver_name = string.Empty;
        } else {
            // 버전 정보 완료
            WebApiValrelioLogPacket.Log(
                    WebApiValrelioLogPacket.WebLogType.ResDown_VerComplete);

            // 메인터넌스 체크
            fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetTimeServerManager(
                    (process, end_time) => {
                        // Maintenance is shown only when the server reports it and
                        // IsSkipMaintenance is false; otherwise loading goes on to the
                        // client-update check.
                        if (process == true && fcVersionInfo.IsSkipMaintenance() == false) {
                            // 점검처리중
                            WebApiValrelioLogPacket.Log(
                                    WebApiValrelioLogPacket.WebLogType.ResDown_Maintenance);
                            fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.ShowMaintenanceMessage(
                                    end_time);
                        }
                        else {
                            this._CheckClientUpdate();
                        }
                    });

            // The event text download starts right away, without waiting for the time-server reply
            // above.
            fcSingleton<fcEventText>.Instance.DownLoadEventText(null);
        }
    }

    private void _CheckClientUpdate() {
        // None starts the download queue and waits for it. Necessary offers only OK, which opens
        // s_AppStoreLink and quits. Advice behaves like Necessary on OK, and like None on CANCEL.
        switch (fcVersionInfo.p_client_update_type) {
        case fcVersionInfo.fcE_Client_Update_Type.None:
            fcDownloadManager.Instance.DownStart();
            this.StartCoroutine(this._IsCompleteDown());
            break;

        case fcVersionInfo.fcE_Client_Update_Type.Necessary:
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                    "GT_Client_Update_Necessary", fcE_MESSAGE_BOX_TYPE.OK,
                    confirm_type => {
                        if (confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
                            WebApiValrelioLogPacket.Log(
                                    WebApiValrelioLogPacket.WebLogType.ResDown_ChangeAppVersion);
                            WebViewObject.OpenURL(fcVersionInfo.s_AppStoreLink);
                            Application.Quit();
                        }
                    });
            break;

        case fcVersionInfo.fcE_Client_Update_Type.Advice:
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                    "GT_Client_Update_Advice", fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                    confirm_type => {
                        if (confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
                            WebApiValrelioLogPacket.Log(
                                    WebApiValrelioLogPacket.WebLogType.ResDown_ChangeAppVersion);
                            WebViewObject.OpenURL(fcVersionInfo.s_AppStoreLink);
                            Application.Quit();
                        }
                        else if (confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL) {
                            fcDownloadManager.Instance.DownStart();
                            this.StartCoroutine(this._IsCompleteDown());
                        }
                    });
            break;
        }
    }

    //파일 다운로드를 다 받은 체크
    private IEnumerator _IsCompleteDown() {
        // Waits until the manager is idle (no download running) and its queue is empty; an error
        // key at any point stops loading with a quit-only message.
        while (fcDownloadManager.Instance.p_eDownState != fcE_Down_State.Idle
                || fcDownloadManager.Instance.p_Count > 0) {
            // An error key stops waiting at once and shows that key's message.
            if (fcDownloadManager.Instance._error_key.Length > 0) {
                this._ShowError(fcDownloadManager.Instance._error_key);
                yield break;
            }

            yield return 0;
        }

        // Checked once more after the loop, for an error set as the queue finished.
        if (fcDownloadManager.Instance._error_key.Length > 0) {
            this._ShowError(fcDownloadManager.Instance._error_key);
            yield break;
        }

        // The state changes to Resouce before bundle loading starts, so Update starts tracking
        // bundle progress.
        this._load_state = fcUIS_Loading.S_Loading_State.Resouce;

        fcSingleton<fcResourceManager>.Instance.LoadStartBundles();
    }

    private void _ShowError(string text_key) {
        // 아직 message box 생성이 안되었을 경우 처리
        if (fcSingleton<fcUIManager>.Instance.p_message_box == null) {
            return;
        }

        // The only answer handled is OK, which quits, so no path here resumes loading.
        var msg_type = fcE_MESSAGE_BOX_TYPE.OK;

        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                text_key, msg_type,
                type => {
                    if (fcE_MESSAGE_BOX_CONFIRM_TYPE.OK == type) {
                        Application.Quit();
                    }
                });
    }

    /// <summary>
    /// NaN becomes 0, values at or below 0 become 0, and values at or above 1 become 1. For
    /// example, 1.2 shows as 1 and -0.1 as 0. float.Equals is used because NaN == NaN is false
    /// while NaN.Equals(NaN) is true.
    /// </summary>
    private void _SetProgress(float value) {
        float progress = value;
        if (progress.Equals(float.NaN) == true) {
            progress = 0f;
        }

        if (value <= 0f) {
            progress = 0f;
        }

        if (value >= 1f) {
            progress = 1f;
        }

        // The bar's Foreground object is hidden when progress is 0 and shown otherwise.
        if (this._go_progress && progress <= 0f) {
            this._go_progress.SetActive(false);
        }
        else {
            this._go_progress.SetActive(true);
        }
        this._progress.value = progress;
    }
}
