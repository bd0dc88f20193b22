/*
 * Static sprite constants: a random picker for the attack variant, a state enum, and string tables
 * of action and direction names. In the direction tables, each LEFT entry holds the same string as
 * its RIGHT counterpart. In EIdle1 and EDead, STAY equals BACK, so a lookup by value cannot tell
 * those pairs apart.
 */
using UnityEngine;

public static class ESprite
{
    /// <summary>
    /// 小兵的攻击类型  1或2
    /// </summary>
    public static int attackType()
    {
        // Returns 1 when NumEx.NextBool(0.3) is true and 2 otherwise; no other value is produced.
        if (Toolkit.NumEx.NextBool(0.3))
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    #region 状态
    /// <summary>
    /// Values are numbered from 0 in declared order, INITIALIZATION first.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// 初始化
        /// </summary>
        INITIALIZATION,
        /// <summary>
        /// 空闲
        /// </summary>
        IDLE,
        /// <summary>
        /// 受到攻击
        /// </summary>
        ATTACK,
        /// <summary>
        /// 寻路
        /// </summary>
        PATH_FINDING,
        /// <summary>
        /// 训练中
        /// </summary>
        TRAINING
    }
    #endregion

    #region 动作 - 方向 #
    public static class EAction
    {
        /// <summary>
        /// Each value begins with a space character, which stays part of the text when it is
        /// concatenated.
        /// </summary>
        public const string RUN = " run";
        public const string DEAD = " dead";
        public const string IDLE = " idle";
        public const string FIGHT = " fight";
    }
    #endregion

    #region 方向 - 方向
    /// <summary>
    /// 方向 - 方向
    /// </summary>
    public static class EDir
    {
        /// <summary>
        /// 方向 - 方向 - 冲刺
        /// </summary>
        public static class EMove
        {
            /// <summary>
            /// Movement names carry no action suffix, unlike the attack, idle and death tables
            /// below.
            /// </summary>
            public const string FORWARD = "forward";
            public const string RIGHT_FORWARD = "rightForward";
            public const string RIGHT = "right";
            public const string RIGHT_BACK = "rightBack";
            public const string BACK = "back";
            /// <summary>
            /// LEFT_BACK, LEFT and LEFT_FORWARD repeat the rightBack, right and rightForward
            /// values.
            /// </summary>
            public const string LEFT_BACK = "rightBack";
            public const string LEFT = "right";
            public const string LEFT_FORWARD = "rightForward";
        }
        /// <summary>
        /// 方向 - 方向 - 攻击
        /// </summary>
        public static class EAttack
        {
            public const string FORWARD = "forwardAttack";
            public const string RIGHT_FORWARD = "rightForwardAttack";
            public const string RIGHT = "rightAttack";
            public const string RIGHT_BACK = "rightBackAttack";
            public const string BACK = "backAttack";
            /// <summary>
            /// The left entries hold the right-side attack names here as well.
            /// </summary>
            public const string LEFT_BACK = "rightBackAttack";
            public const string LEFT = "rightAttack";
            public const string LEFT_FORWARD = "rightForwardAttack";
        }

        /// <summary>
        /// 方向 - 方向 - 待机1
        /// </summary>
        public static class EIdle1
        {
            /// <summary>
            /// STAY has the same value as BACK.
            /// </summary>
            public const string STAY = "backIdle1";
            public const string FORWARD = "forwardIdle1";
            public const string RIGHT_FORWARD = "rightForwardIdle1";
            public const string RIGHT = "rightIdle1";
            public const string RIGHT_BACK = "rightBackIdle1";
            public const string BACK = "backIdle1";
            public const string LEFT_BACK = "rightBackIdle1";
            public const string LEFT = "rightIdle1";
            public const string LEFT_FORWARD = "rightForwardIdle1";
        }

        /// <summary>
        /// 方向 - 方向 - 死亡
        /// </summary>
        public static class EDead
        {
            /// <summary>
            /// STAY equals BACK here too, and every death name ends in "_1".
            /// </summary>
            public const string STAY = "backDeath_1";
            public const string FORWARD = "forwardDeath_1";
            public const string RIGHT_FORWARD = "rightForwardDeath_1";
            public const string RIGHT = "rightDeath_1";
            public const string RIGHT_BACK = "rightBackDeath_1";
            public const string BACK = "backDeath_1";
            public const string LEFT_BACK = "rightBackDeath_1";
            public const string LEFT = "rightDeath_1";
            public const string LEFT_FORWARD = "rightForwardDeath_1";
        }
    }
    #endregion
}
