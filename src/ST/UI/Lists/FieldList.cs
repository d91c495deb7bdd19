/*
 * Lists the Fields that Field.FindAll returns for Field.Database, labels each row with its Field's
 * name, and sets Field.Selected when a row is chosen.
 */
namespace ST.UI.Lists {
  using System.Collections.Generic;
  using UnityEngine;
  
  using ST;
  using ST.Database;

  [AddComponentMenu("ST/UI/Lists/Fields/List")]
  public class FieldList : JALDATIX.UI.Lists.SelectList {

    List<Field> items = new List<Field>();

    protected override int size { get { return items.Count; } }
  
    protected override void ItemAdded(JALDATIX.UI.Lists.SelectItem item) {
      if(!(item is ListItem))
        return;
      ListItem li = (ListItem)item;
      // The row's index looks up the Field list from the last refresh.
      li.text = items[li.index].name; 
    }

    protected override void OnRefresh() {
      items = Field.FindAll(Field.Database);
    }

    protected override void OnSelect(JALDATIX.UI.Lists.SelectItem item) {
      Field.Selected = items[item.index];
    }
  }
}
