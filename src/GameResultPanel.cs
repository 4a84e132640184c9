/*
 * Writes the final score, as its text, into the panel's lblScore child.
 */
using UnityEngine;

namespace UIExtensions
{
    public class GameResultPanel : MonoBehaviour {

        public void Init(int score)
        {
            transform.Find("lblScore").GetComponent<UILabel>().text = score.ToString();
        }
    }
}
