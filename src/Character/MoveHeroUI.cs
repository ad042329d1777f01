/*
 * Drags this object with the pointer. While the left mouse button is held, it moves to the mouse's
 * world position each frame and reports that position through onMoveHeroDelegate. On release it
 * hides itself and reports the final position through endMoveHeroDelegate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.Character
{
    public class MoveHeroUI : MonoBehaviour
    {
        public delegate void OnMoveHero(Vector2 pos);

        public OnMoveHero onMoveHeroDelegate;

        public delegate void EndMoveHero(Vector2 pos);

        public EndMoveHero endMoveHeroDelegate;

        private void Update()
        {
            if (Input.GetMouseButton(0))
            {
                Vector2 _posMouse = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                transform.position = _posMouse;
                onMoveHeroDelegate(_posMouse);
            }

            if (Input.GetMouseButtonUp(0))
            {
                gameObject.SetActive(false);
                Vector2 _posMouse = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                endMoveHeroDelegate(_posMouse);
            }
        }
    }
}
