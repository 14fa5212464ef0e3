/*
 * Plain holder for a text-input box's title, description, name and link, all stored as strings.
 */
namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class TextInput
    {
        /// <summary>
        /// Each field stays null until it is assigned; nothing here sets a default.
        /// </summary>
        private string titleField;
        private string descriptionField;
        private string nameField;
        private string linkField;

        public string title
        {
            get { return this.titleField; }
            set { this.titleField = value; }
        }
        public string description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
        public string link
        {
            get { return this.linkField; }
            set { this.linkField = value; }
        }
    }
}
