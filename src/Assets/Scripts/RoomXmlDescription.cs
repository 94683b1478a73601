/*
 * Holds one room's level requirement, prices, rewards and energy cost. Name and Description are
 * private and are written only through the setters. They are read back only through
 * Localizator.getText.
 */
using UnityEngine;
public class RoomXmlDescription {
 public string Id { get; set; }
 string Name { get; set; }
 public int MinLevel { get; set; }
 public int Price { get; set; }
 public int Money2Price { get; set; }
 string Description { get; set; }
 public int ResultMoney { get; set; }
 public int ResultExp { get; set; }
 public int RequiredEnergy { get; set; }

 public string getNameLoc() {
  return Localizator.getText(Name);
 }

 public void setNameLoc(string nm) {
        Name = nm;
    }

 public string getDescriptionLoc() {
  return Localizator.getText(Description);
 }

 public void setDescription(string desc) {
  Description = desc;
 }

 public override string ToString() {
  // Pads fields into left-aligned columns and prints the raw stored Name, not the Localizator
  // result.
  return string.Format("Id: {0, -10}, Name: {1, -40}, MinLevel: {2, -10}, Price: {3, -10}", Id, Name, MinLevel, Price);
 }
}
