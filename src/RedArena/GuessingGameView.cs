/*
 * Runs the guessing-game screen for one attack. StartNewGame stores the preset outcome, and each
 * round resets the view and enables the option toggles. Picking a toggle resolves the round
 * through GuessingGame, shows both hands and plays the attack animation in a coroutine. After the
 * result is shown, a draw starts another round, while a win or loss closes the view and dispatches
 * GuessingGameEnd for the mediator.
 */
using System.Collections;
using Zalrevik;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class GuessingGameView : ArenaBaseView
    {
        [SerializeField]
        private Sprite[] _armSprites;

        [SerializeField]
        private float _attackingTime = 0.5f;
        [SerializeField]
        private float _resultShowingTime = 1f;

        [SerializeField]
        private GameObject _bottomBar;
        private Toggle[] _optionToggles;
        private Button[] _optionButtons;

        [SerializeField]
        private GameObject _beginGroup;

        [SerializeField]
        private GameObject _battleResult;
        private GameObject[] _battleResultItems;
        

        [SerializeField]
        private Animation _attackAni;
        
        [SerializeField]
        private Image _meArmImage;
        [SerializeField]
        private Image _targetArmImage;


        private GuessingGame _game = new GuessingGame();

        public void Init()
        {
            // bind option button action
            _optionToggles = _bottomBar.GetComponentsInChildren<Toggle>();
            // Child order defines each toggle's option, so toggle i maps to option i, and the same
            // value indexes _armSprites.
            for (int i = 0; i < _optionToggles.Length; i++)
            {
                Debug.Log(i); // fuck 闭包
                var optionType = (GuessingOptionType) i;
                _optionToggles[i].onValueChanged.AddListener(delegate(bool value)
                {
                    // Only the switch to on counts as a pick; turning a toggle off is ignored.
                    if (value)
                    {
                        Debug.Log(optionType);
                        OnSelectedOption(optionType);
                    }
                });
            }

            // The result children are cached in order so ShowResultText can activate the one whose
            // index equals the numeric GuessingResult.
            _battleResultItems = new GameObject[_battleResult.transform.childCount];
            for (int i = 0; i < _battleResult.transform.childCount; i++)
            {
                _battleResultItems[i] = _battleResult.transform.GetChild(i).gameObject;
            }

            ResetView();
        }

        public void StartNewGame(bool finalResult)
        {
            Debug.Log($"[GuessingGameView] StartNewGame {finalResult}");
            // A fresh game discards the previous attack's state, including a leftover
            // OptionSelected that would block picks.
            _game = new GuessingGame();
            _game.state = GuessingGameState.Idle;
            _game.finalResult = finalResult;

            StartRound();
        }

        void StartRound()
        {
            Debug.Log($"[GuessingGameView] StartRound");
            ResetView();

            _game.state = GuessingGameState.RoundStarted;
            _battleResult.SetActive(false);
            _beginGroup.SetActive(true);
            // Requires a CanvasGroup on the bottom bar; making it interactable lets the toggles
            // accept a pick again.
            _bottomBar.GetComponent<CanvasGroup>().interactable = true;
        }

        void OnSelectedOption(GuessingOptionType optionType)
        {
            Debug.Log($"[GuessingGameView] OnSelectedOption {optionType}");

            // Blocks a second pick while the current round resolves, alongside the disabled
            // CanvasGroup.
            if (_game.state == GuessingGameState.OptionSelected)
            {
                // ignore all selected option
                return;
            }

            _game.meOption = optionType;
            _game.OnSelectOption();

            _beginGroup.SetActive(false);
            _bottomBar.GetComponent<CanvasGroup>().interactable = false;
            _meArmImage.gameObject.SetActive(true);
            _targetArmImage.gameObject.SetActive(true);

            // show images
            _meArmImage.sprite = _armSprites[(int) _game.meOption];
            _meArmImage.SetNativeSize();
            _targetArmImage.sprite = _armSprites[(int) _game.targetOption];
            _targetArmImage.SetNativeSize();

            // The coroutine finishes the round; with the default timings the result appears after
            // 0.5 s and the round ends 1 s later.
            StartCoroutine(DoAttacking());
        }

        IEnumerator DoAttacking()
        {
            _attackAni.Play();
            yield return new WaitForSeconds(_attackingTime);

            // 播放特效 出结果文本
            ShowResultText(_game.attackResultInt);
            // After this delay a draw restarts the round with the same final result, so rounds
            // repeat until a non-draw one, which always matches the preset outcome.
            yield return new WaitForSeconds(_resultShowingTime);

            // 打完会发起通信 关闭猜拳界面
            if (_game.attackResult == GuessingResult.Draw)
            {
                // 打完又开始
                StartRound();
            }
            else
            {
                Close();
                // 发送结果
                contextDispatcher.Dispatch(ArenaEventType.GuessingGameEnd);
            }
        }

        void ShowResultText(int code)
        {
            Debug.Log($"[GuessingGameView] ShowResultText {code}");
            _battleResult.SetActive(true);
            for (int i = 0; i < _battleResultItems.Length; i++)
            {
                _battleResultItems[i].SetActive(code == i);
            }
        }


        void ResetView()
        {
            foreach (var itToggle in _optionToggles)
            {
                // Unchecks without firing onValueChanged, so resetting triggers no pick and the
                // same toggle can fire a fresh pick next round.
                itToggle.SetIsOnWithoutNotify(false);
            }

            _attackAni.Rewind();
            _attackAni.Stop();
            
            _beginGroup.SetActive(true);
            _battleResult.SetActive(false);

            _meArmImage.gameObject.SetActive(false);
            _targetArmImage.gameObject.SetActive(false);
        }
    }
}
