/*
 * Drives the countdown on a starter or special pack button. packType 0 reads the starter pack and
 * any other value reads the bonus pack. CounterTimeReset works out the time left from the saved
 * open time and open count, starts a new window and saves when time has run out, then restarts a
 * coroutine that counts down once per second. The coroutine starts each new window itself when
 * time runs out, so it keeps running until the object is disabled.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System;
using solrezo.model;
using solrezo.DataManager;

namespace solrezo.ui
{    
    public class StartPackUI : MonoBehaviour
    {

        private BonusPackDBModel curBonusPack;
        [SerializeField]
        private TMP_Text lblName, lblTime;

        /// <summary>
        /// Seconds left in the current window. The coroutine lowers it by one each second.
        /// </summary>
        private float _timeCounterReset = -1;
        private IEnumerator _counterTimer = null;

        public int packType = 0;

        void Start()
        {
            if(packType == 0){
                curBonusPack = BonusPackManager.GetInstance().startPack;
            }else{
                curBonusPack = BonusPackManager.GetInstance().bonusPack;
            }
            CounterTimeReset();
        }

        /// <summary>
        /// OnEnable runs before Start, so on the first enable the pack is not loaded yet and Start
        /// begins the timer instead.
        /// </summary>
        void OnEnable(){
            
            if(curBonusPack != null){
                CounterTimeReset();
            }
        }

        void OnDisable(){
            if(_counterTimer != null){
                StopCoroutine(_counterTimer);
            }
        }

        public void CounterTimeReset(){
            

            // A pack with no saved open time starts its first window now with an open count of 0.
            if(curBonusPack.timeOpen == null || curBonusPack.timeOpen.Length == 0){
                curBonusPack.timeOpen = DateTime.Now.ToString();
                curBonusPack.numbOpen = 0;
                BonusPackManager.GetInstance().SaveBonusPackDBModel(curBonusPack);
            }

            float totalTime = 0;
            if(packType == 0){
                totalTime = 5*60*60;                
            }else{
                totalTime = 2*60*60;
            }
            // The first window is longer for the starter pack: 72 hours against 5 hours for later
            // windows. The special pack uses 2 hours for every window.
            if(curBonusPack.numbOpen == 0){
                if(packType == 0){
                    totalTime = 72*60*60;
                }else{
                    totalTime = 2*60*60;
                }
            }

            // Time left is the window length minus the time since timeOpen: a starter pack in its
            // first window, opened 70 hours ago, has 7200 s left.
            _timeCounterReset = totalTime-(float)(DateTime.Now - DateTime.Parse(curBonusPack.timeOpen)).TotalSeconds;
            // When the window has already passed, a new full-length window starts now and the open
            // count goes up, so the next window uses the shorter length.
            if(_timeCounterReset <= 0){
                curBonusPack.timeOpen = DateTime.Now.ToString();
                if(packType == 0){
                    _timeCounterReset = 5*60*60;                
                }else{
                    _timeCounterReset = 2*60*60;
                }
                curBonusPack.numbOpen++;
                BonusPackManager.GetInstance().SaveBonusPackDBModel(curBonusPack);
            }
            // Stops any running countdown first, so repeated calls never leave two coroutines
            // lowering the same counter.
            if(_counterTimer != null){
                StopCoroutine(_counterTimer);
            }
            _counterTimer = CounterTimerReset();
            StartCoroutine(_counterTimer);
        }

        private IEnumerator CounterTimerReset(){
            while(_timeCounterReset > 0){
                yield return new WaitForSeconds(1);
                _timeCounterReset--;
                lblTime.text = "End "+ GameDataManager.GetInstance().ForMatTimeCounter((int)_timeCounterReset);
                // At one second or less a new window starts at once and is saved, so the loop
                // condition stays true and the countdown never stops by itself.
                if(_timeCounterReset <= 1){
                    curBonusPack.timeOpen = DateTime.Now.ToString();
                    if(packType == 0){
                        _timeCounterReset = 5*60*60;                
                    }else{
                        _timeCounterReset = 2*60*60;
                    }
                    curBonusPack.numbOpen++;
                    BonusPackManager.GetInstance().SaveBonusPackDBModel(curBonusPack);
                }
            }
            yield return null;
        }

        /// <summary>
        /// packType picks which pack popup MainController opens.
        /// </summary>
        public void ShowStartPack(){
            if(packType == 0){
                MainController.GetInstance().ShowPopupBonusStartPack();
            }else{
                MainController.GetInstance().ShowPopupBonusSpecialPack();
            }
        }

    }

}
