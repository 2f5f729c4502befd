using UnityEngine;

namespace BaseClasses
{
    /*
    * this class represents a planet within a star system
    * as well as it's properties
    */
    public class BasePlanet
    {
        /// <summary>
        /// Plain data object, not a component; population is only read and written through the
        /// accessors.
        /// </summary>
        private float population;

        //a JSONified file for turing a planet into useable data

        private TextAsset jsonTxt;

        public BasePlanet()
        {
        }

        public void update()
        {

        }

        public float getPopulation()
        {
            return population;
        }

        public void setPopulation(float newPop)
        {
            population = newPop;
        }


    }
}
