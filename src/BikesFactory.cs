/*
 * Builds Bike instances from the bike and paint-job databases, using either the bike's default
 * paint job or a named one.
 */
using UnityEngine;

public static class BikesFactory
{
 public static Bike Create(string bikeId)
 {
  BikeConfig bc = Database.BikesDB.GetBikeConfig(bikeId);
  PaintJobConfig pjc = Database.PaintJobsDB.GetPaintJobConfig(bc.DefaultPaintJobID);
  
  return Create(bc, pjc);
 }
 
 public static Bike Create(string bikeId, string paintJobId)
 {
  BikeConfig bc = Database.BikesDB.GetBikeConfig(bikeId);
  PaintJobConfig pjc = Database.PaintJobsDB.GetPaintJobConfig(paintJobId);

  return Create(bc, pjc);
 }
 
 private static Bike Create(BikeConfig bc, PaintJobConfig pjc)
 {
  // A config with an empty ID on either side yields null instead of a Bike, so callers must check
  // the result.
  if (bc.BikeID != string.Empty &&
      pjc.PaintJobID != string.Empty)
  {
   return new Bike(bc, pjc);
  }
  
  return null;
 }
}
