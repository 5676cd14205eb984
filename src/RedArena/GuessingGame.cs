/*
 * Models a three-option guessing round whose outcome is decided before the player picks. Each
 * selection randomly yields a draw and otherwise the preset final result. The opponent's option is
 * then derived from the player's option so the shown hands match that outcome.
 */
using Zalrevik;
using UnityEngine;

namespace RedArena
{
    /// <summary>
    /// 猜拳
    /// </summary>
    public class GuessingGame
    {
        public GuessingGameState state;
        public GuessingOptionType meOption; // 玩家的选择
        public GuessingOptionType targetOption;
        public GuessingResult attackResult;

        public int attackResultInt => (int) attackResult;

        public bool finalResult;

        public float drawChance = 0.3f;
        
        public void OnSelectOption()
        {
            // random Result and may be draw
            state = GuessingGameState.OptionSelected;
            // With the default drawChance of 0.3, about three rounds in ten end in a draw
            // regardless of finalResult.
            if (Random.Range(0f, 1f) < drawChance)
            {
                attackResult = GuessingResult.Draw;
            }
            else
            {
                attackResult = finalResult ? GuessingResult.Win : GuessingResult.Loss;
            }

            targetOption = GetOptionByResult(meOption, attackResult);
            
            Debug.Log("[GuessingGame] " + ObjectUtils.ToStringReflection(this));
        }

        /// <summary>
        /// 根据玩家选择和结果 获取目标选择
        /// </summary>
        /// <param name="selfType"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public GuessingOptionType GetOptionByResult(GuessingOptionType selfType, GuessingResult result)
        {
            // 目标的意义是胜负 就相应的对应于玩家的选择
            var ret = (int) selfType;

            if (result == GuessingResult.Win)
            {
                ret -= 1;
            }
            else if (result == GuessingResult.Loss)
            {
                ret += 1;
            }

            // Adding 3 before the modulo keeps the index non-negative, since C# % keeps the
            // dividend's sign: option 0 with Win gives -1, then 2; option 0 with Loss gives 1;
            // Draw returns the player's own option.
            ret += 3;
            ret %= 3;

            return (GuessingOptionType) ret;
        }
    }
}
