using UnityEngine;

namespace SimpleAI
{
namespace Planning
{
    public abstract class SuccessCondition
    {
	    public abstract bool Evaluate(Node currentNode);
    };

    public class ReachedGoalNode_SuccessCondition : SuccessCondition
    {
        private Node m_goalNode = null;

        public ReachedGoalNode_SuccessCondition() {}

        /// <summary>
        /// The goal stays null until this is called, so call it before Evaluate.
        /// </summary>
        public void Awake(Node goalNode)
        {
            m_goalNode = goalNode;
        }

        /// <summary>
        /// Returns true only when currentNode is the goal node set in Awake.
        /// </summary>
        public override bool Evaluate (Node currentNode)
        {
            // Check to see if the grid this unit believes itself  to be on is the same 
            // as the goal node
            if(m_goalNode == currentNode)
            {
                    return true;
            }

            return false;
        }
    }
}
}
