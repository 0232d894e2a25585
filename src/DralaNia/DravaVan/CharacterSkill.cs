/*
 * A named skill level that Upgrade raises one step at a time.
 */
namespace DralaNia.DravaVan
{
    [System.Serializable]
    public class CharacterSkill
    {
        public string skillName;
        public int currentLevel;
        public int maxLevel;

        public void Upgrade()
        {
            // At the cap nothing changes: level 3 of 3 stays 3.
            if (currentLevel < maxLevel)
            {
                currentLevel++;
            }
        }
    }
}
