/*
 * Shows logo prefabs one at a time and then signals that downloading may begin. _ChangeScene fills
 * _LogoList and starts the ShowLogo coroutine. Each entry hides the previous logo, creates its own
 * under this object, sets the main camera background and waits. After the last logo,
 * p_start_download is set. Update changes to S_Loading only once that flag and p_is_jalvetix_ready
 * are both true.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class fcUIS_Logo : fcUIScene {
    /// <summary>
    /// One logo's prefab name, camera background colour, scale and display time; show_time defaults
    /// to 3.8 seconds.
    /// </summary>
    private struct Logo_info {
        public string logo_name;
        public Color color;
        public Vector3 scale;
        public bool is_valrelio;
        public float show_time;

        public Logo_info(string param_logo_name, Color param_color,
                Vector3 param_scale, float param_show_time = 3.8f, bool param_is_valrelio = false) {
            this.logo_name = param_logo_name;
            this.color = param_color;
            this.scale = param_scale;
            this.show_time = param_show_time;
            this.is_valrelio = param_is_valrelio;
        }
    }

    //  현재 보여지는 로고
    private GameObject _prev_go;

    //  로고 순서
    private List<fcUIS_Logo.Logo_info> _LogoList = new List<fcUIS_Logo.Logo_info>();

    private void Awake() {
    }

    public override void _ChangeScene(int iPartType) {
        // This is the only entry added; its wait is 7.5 × 0.7 = 5.25 seconds.
        this._LogoList.Add(new fcUIS_Logo.Logo_info(
                "ValrelioTitle01",
                Color.black,
                new Vector3(1.3f, 1.3f, 1.3f),
                7.5f,
                true));

        this.StartCoroutine(this.ShowLogo());
    }

    private IEnumerator ShowLogo() {
        for (int i = 0; i < this._LogoList.Count; ++i) {
            //  이전 모형을 사라지게 한다.
            if (this._prev_go != null) {
                this._prev_go.SetActive(false);
                this._prev_go = null;
            }

            Logo_info info = this._LogoList[i];

            this._prev_go = fcSingleton<fcUIManager>.Instance.CreateUI(
                    this.gameObject.transform, info.logo_name);

            this._prev_go.transform.localScale = info.scale;
            // The logo takes this scene's layer, so it renders with the rest of the scene.
            this._prev_go.layer = this.gameObject.layer;

            //  다음 로고 카메라의 배경색을 지정한다.
            if (Camera.main != null) {
                Camera.main.backgroundColor = info.color;
            }

            //  로고가 보이는 시간을 지연한다.
            if (info.is_valrelio == true) {
                // is_valrelio logos wait only 70 % of show_time.
                yield return new WaitForSeconds(info.show_time * 0.7f);
            }
            else {
                yield return new WaitForSeconds(info.show_time);
            }
        }

        if (Camera.main != null) {
            Camera.main.backgroundColor = Color.black;
        }

        //  로고를 보여주는 시간이 끝났다거 알린다.
        fcSingleton<fcUIManager>.Instance.p_start_download = true;
    }

    private void Update() {
        if (fcSingleton<fcUIManager>.Instance.p_start_download) {
            if (fcJalvetixSDK.p_instance.p_is_jalvetix_ready) {
                fcSingleton<fcUIManager>.Instance.ChangeScene(
                        fcE_UI_TYPE.S_Loading);
            }
        }
    }

    /// <summary>
    /// Resetting the background here also covers a close before ShowLogo finishes.
    /// </summary>
    public override void _CloseScene() {
        if (Camera.main != null) {
            Camera.main.backgroundColor = Color.black;
        }
    }
}
