/*
 * Groups game objects by camp into two lists and hands a list back by camp. addObject sorts a
 * footprint's game object into its camp's list, skipping one already there; the getters return the
 * stored lists themselves, not copies, so callers can change them.
 */
using System.Collections.Generic;
using UnityEngine;
namespace SimpleRTS
{
    public class SimpleNode
    {
        private List<GameObject> CampA = new List<GameObject>();
        private List<GameObject> CampB = new List<GameObject>();

        public List<GameObject> CAMPA
        {
            get { return CampA; }
        }

        public List<GameObject> CAMPB
        {
            get { return CampB; }
        }

        public List<GameObject> getCampData(Camp camp)
        {
            switch (camp)
            {
                case Camp.CampA:
                    return CampA;
                case Camp.CampB:
                    return CampB;
            }
            // Camp values other than CampA and CampB fall through to null.
            return null;
        }

        public void addObject(FootPrintComponent footprint)
        { 
            switch ((footprint).camp)
            {
                case Camp.CampA:
                    // Contains is a linear scan, so each add costs time proportional to the list's
                    // length.
                    if (!CampA.Contains(footprint.gameObject))
                    {
                        CampA.Add(footprint.gameObject);
                    }
                    break;
                case Camp.CampB:
                    if (!CampB.Contains(footprint.gameObject))
                    {
                        CampB.Add(footprint.gameObject);
                    }
                    break;
            }
        }
    }
}
