/*
 * Tongue hit zone: forwards each collider tagged Sphere, with its Sphere component, to the parent
 * StoryMonster's TongueHit.
 */
using UnityEngine;

namespace StoryGame.Game_Board.Monster
{
    public class Tongue : MonoBehaviour
    {
        StoryMonster monster;

        void Awake()
        {
            monster = GetComponentInParent<StoryMonster>();
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Sphere")
            {
                monster.TongueHit( collider.gameObject.GetComponent<Sphere>() );
            }
        }
    }
}
