using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

//This class holds all information about a Location, and is 
//designed to be used with the SimpleSQL (REQUIRED!) Plugin
public class Location {
  public Location() {
    // Starts empty rather than null, so callers can add neighbours without a null check.
    AdjacentLocations = new List<Location>();
  }
    [PrimaryKey]
    public int LocationID { get; set; }
    public string LocationName { get; set; }
    public List<Location> AdjacentLocations { get; set; }
    
}
