/*
 * Describes one button on a user-designed remote control layout: the style it is drawn in, the
 * name of the command it triggers, and its position. It also converts a whole layout to and from
 * an XML string. SerializeLayout writes a layout root that holds one designedItem element per
 * button, each with command, style, x and y attributes. DeserializeLayout reads that same shape
 * back, so the two methods must change together.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Xml;

namespace ValroVo.App.ViewModels
{
    public class RemoteControlButtonViewModel : BaseViewModel
    {
        private string styleName = string.Empty;
        private string commandName = string.Empty;
        private Point position = new Point();


        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
                RisePropertyChanged("StyleName");
            }
        }

        public string CommandName
        {
            get
            {
                return commandName;
            }
            set
            {
                commandName = value;
                RisePropertyChanged("CommandName");
            }
        }

        public Point Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                RisePropertyChanged("Position");
            }
        }

        /// <summary>
        /// A button holds no subscriptions or resources, so there is nothing to release.
        /// </summary>
        public override void Clear()
        {

        }

        /// <summary>
        /// Example: a button with command VolUp and style Round at (12.5, 40) becomes a
        /// designedItem element with attributes command VolUp, style Round, x 12.5 and y 40 under
        /// the layout root. An empty collection yields just the empty root.
        /// </summary>
        public static string SerializeLayout(ObservableCollection<RemoteControlButtonViewModel> layout)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode mainNode = xmlDoc.CreateElement("layout");
            xmlDoc.AppendChild(mainNode);

            foreach (RemoteControlButtonViewModel childVm in layout)
            {
                XmlNode buttonNode = xmlDoc.CreateElement("designedItem");

                XmlAttribute commandAttr = xmlDoc.CreateAttribute("command");
                commandAttr.Value = childVm.CommandName;

                XmlAttribute styleAttr = xmlDoc.CreateAttribute("style");
                styleAttr.Value = childVm.StyleName;

                XmlAttribute xPosAttr = xmlDoc.CreateAttribute("x");
                // Written and read in the invariant culture, so a layout saved under one interface
                // language reads back the same under another.
                xPosAttr.Value = childVm.Position.X.ToString(CultureInfo.InvariantCulture);

                XmlAttribute yPosAttr = xmlDoc.CreateAttribute("y");
                yPosAttr.Value = childVm.Position.Y.ToString(CultureInfo.InvariantCulture);

                buttonNode.Attributes.Append(commandAttr);
                buttonNode.Attributes.Append(styleAttr);
                buttonNode.Attributes.Append(xPosAttr);
                buttonNode.Attributes.Append(yPosAttr);

                mainNode.AppendChild(buttonNode);
            }


            // The text is written through a StringWriter, so XmlWriter emits a declaration naming
            // utf-16, matching the string's storage, and LoadXml accepts that text back.
            using (System.IO.StringWriter writer = new System.IO.StringWriter())
            using (XmlWriter xmlWriter = XmlWriter.Create(writer))
            {
                xmlDoc.WriteTo(xmlWriter);
                xmlWriter.Flush();
                return writer.ToString();
            }
        }

        public static ObservableCollection<RemoteControlButtonViewModel> DeserializeLayout(string serializedLayout)
        {
            // Any failure returns an empty collection instead of throwing, and items already read
            // are dropped. This covers malformed text, a missing layout root, a child lacking one
            // of the attributes, and a number that does not parse.
            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the text are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(serializedLayout);
                // Only direct children of the layout root are read, and each one must carry all
                // four attributes.
                XmlNode mainNode = xmlDoc["layout"];

                ObservableCollection<RemoteControlButtonViewModel> returnedList = new ObservableCollection<RemoteControlButtonViewModel>();
                foreach (XmlNode node in mainNode.ChildNodes)
                {
                    returnedList.Add(new RemoteControlButtonViewModel()
                    {
                        CommandName = node.Attributes["command"].Value,
                        StyleName = node.Attributes["style"].Value,
                        Position = new Point()
                        {
                            X = double.Parse(node.Attributes["x"].Value, CultureInfo.InvariantCulture),
                            Y = double.Parse(node.Attributes["y"].Value, CultureInfo.InvariantCulture),
                        }
                    });
                }
                return returnedList;
            }
            catch
            {
                return new ObservableCollection<RemoteControlButtonViewModel>();
            }
        }
    }
}
