/*
 * Keeps the scene's balance lists on a component that other code reaches through a lazily found
 * Instance; the classes below it are plain serializable rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DralaNia.DravaVan
{
    /// <summary>
    /// The scene's balance data: the characters with their skills, and the skills' costs per level.
    /// </summary>
    public class GameBalance : MonoBehaviour
    {
        private static GameBalance _instance;
        public List<CharacterBalance> characters = new List<CharacterBalance>();
        public List<SkillBalance> skills = new List<SkillBalance>();

        public static GameBalance Instance
        {
            get
            {
                // The first read finds the scene's GameBalance and caches it; if the scene has
                // none, the result stays null and every later read searches again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameBalance>();
                }

                return _instance;
            }
        }
    }

    [System.Serializable]
    public class CharacterBalance
    {
        public string characterName;
        public List<CharacterSkill> skills = new List<CharacterSkill>();
    }

    [System.Serializable]
    public class SkillBalance
    {
        public List<int> costs = new List<int>();
    }
}
