/*
 * A PlayMaker action that starts each listed Transfigure in array order by calling Begin, then
 * finishes in the same frame. Reset leaves the list as it is.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Lornedor")]
    [Tooltip("Activates a transfiguration")]
    public class TransfigureExecution : FsmStateAction
    {
        [Tooltip("Transfiguration To Execute")]
        public global::Transfigure[] transfigures;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            foreach (global::Transfigure transfigure in transfigures)
            {
                transfigure.Begin();
            }

            Finish();
        }
    }
}
