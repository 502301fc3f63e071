/*
 * Produces a radioButton element in the inherited namespace whose only content is whatever GetId
 * returns.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsRadioButton: UxControl {
    public string Label { get; set; }
    public BsRadioButton() { }
    public override XElement GetXElement() {
     return new XElement(ns+EnumXmlElNames.radioButton.ToString(),                
      GetId());
    }
  }
}
