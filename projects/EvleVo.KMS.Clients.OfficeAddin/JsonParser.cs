/*
 * Converts a FieldData, with its display settings and bibliography records, to JSON text and back,
 * using Newtonsoft's JObject, JArray and JProperty under local alias names. ParseToString walks
 * the ShowModels list and then the Bibliographys list, including each record's Authors, and writes
 * one JSON object with the top-level keys FieldID, FieldCode, showModels and Bibliographys.
 * ParseToFieldData reads those same key names and rebuilds the objects. Both methods share the
 * QuotationMark text: writing swaps double quotes in selected string fields for it, and reading
 * swaps them back, so the two sides must agree on the token and on the set of fields. Reading is
 * all-or-nothing, because any failure turns the result into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JsonObjectCollection = Newtonsoft.Json.Linq.JObject;
using JsonArrayCollection = Newtonsoft.Json.Linq.JArray;
using JsonObject = Newtonsoft.Json.Linq.JProperty;
using JsonStringValue = Newtonsoft.Json.Linq.JProperty;
using JsonBooleanValue = Newtonsoft.Json.Linq.JProperty;
using JsonNumericValue = Newtonsoft.Json.Linq.JProperty;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Holds no data besides the QuotationMark text, which neither method changes, so one instance
    /// can be used for any number of conversions in either direction.
    /// </summary>
    public class JsonParser
    {
        /// <summary>
        /// Marker text put in place of each double-quote character in certain string fields on
        /// output, and turned back into a double quote on input. A value that already contains this
        /// exact text before writing comes back with a double quote in its place, since reading
        /// cannot tell the two apart.
        /// </summary>
        private string QuotationMark = "EVLEVO_QUOTATIONMARK";
          
        /// <summary>
        /// Builds the JSON text for one FieldData. Most optional values are left out when null,
        /// empty or zero, so a reader must treat an absent key as "keep the default". FieldID,
        /// FieldCode, MediaType, Type, BibliographyId and the show flags are always written. fData,
        /// ShowModels and Bibliographys must not be null, because members and Count are read from
        /// them directly.
        /// </summary>
        public string ParseToString(FieldData fData)
        {
            // The root object, filled in the order FieldID, FieldCode, showModels, Bibliographys;
            // ParseToFieldData matches keys by name, so it does not rely on this order.
            JsonObjectCollection jsonCollection1 = new JsonObjectCollection();
            // JsonStringValue, JsonBooleanValue and JsonNumericValue are all JProperty, so each
            // value's JSON type comes from the CLR value passed in, not from the alias. FieldID is
            // written through ToString as a string, and the reader rebuilds it with new Guid, so
            // it must be GUID text.
            jsonCollection1.Add(new JsonStringValue("FieldID", fData.FieldID.ToString())); //fieldid
            // FieldCode is passed as it is, with no empty check and no quote swap.
            jsonCollection1.Add(new JsonStringValue("FieldCode", fData.FieldCode)); //fieldcode
            
            // One object per ShowModel, in list order, stored under "showModels" with a lower-case
            // s; the reader's case-sensitive switch expects exactly that key.
            JsonArrayCollection jsonArrayShow = new JsonArrayCollection();
            for (int i = 0; i < fData.ShowModels.Count; i++)
            {
                JsonObjectCollection jsonCollection2 = new JsonObjectCollection();
                jsonCollection2.Add(new JsonStringValue("BibId", fData.ShowModels[i].BibId.ToString()));
                // PageText is left out when null, so a null comes back as an absent key; an empty
                // string is still written.
                if (fData.ShowModels[i].PageText != null)
                {
                    jsonCollection2.Add(new JsonStringValue("PageText", fData.ShowModels[i].PageText.ToString()));
                }               
                // The three flags are written as JSON booleans; ParseToFieldData converts them
                // back with a bool cast on the token.
                jsonCollection2.Add(new JsonBooleanValue("IsShowAuthor", fData.ShowModels[i].IsShowAuthor));
                jsonCollection2.Add(new JsonBooleanValue("IsShowYear", fData.ShowModels[i].IsShowYear));
                jsonCollection2.Add(new JsonBooleanValue("IsShowPageScope", fData.ShowModels[i].IsShowPageScope));

                jsonArrayShow.Add(jsonCollection2);
            }
            jsonCollection1.Add("showModels", jsonArrayShow);

            // One object per Bibliography, in list order. Inside each object a key appears only
            // when its value passes a check: strings must be non-null and non-empty, Version and
            // Prints must be non-null and non-zero, and dates and Year must be non-null.
            JsonArrayCollection jsonArray1 = new JsonArrayCollection();
            for (int i = 0; i < fData.Bibliographys.Count; i++)
            {
                JsonObjectCollection jsonCollection2 = new JsonObjectCollection();
                Bibliography model = fData.Bibliographys[i];
                // Quote swap, also used for ForeignTitle, DutyPerson, Media, Place, Press, ISSN,
                // DOI and Url. For example, a Title with two double quotes is written with two
                // copies of QuotationMark in their places, and the reader's Title case turns both
                // copies back into quotes.
                if (model.Title != null && model.Title!="")
                {
                    string tempTitle = model.Title;
                    if (model.Title.Contains("\""))
                    {
                        tempTitle = model.Title.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("Title", tempTitle));
                }
                if (model.ForeignTitle != null && model.ForeignTitle != "")
                {
                    string tempTitle = model.ForeignTitle;
                    if (model.ForeignTitle.Contains("\""))
                    {
                        tempTitle = model.ForeignTitle.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("ForeignTitle", tempTitle));
                }
                if (model.DutyPerson != null && model.DutyPerson != "")
                {
                    string tempTitle = model.DutyPerson;
                    if (model.DutyPerson.Contains("\""))
                    {
                        tempTitle = model.DutyPerson.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("DutyPerson", tempTitle));
                }
                if (model.Media != null && model.Media != "")
                {
                    string tempTitle = model.Media;
                    if (model.Media.Contains("\""))
                    {
                        tempTitle = model.Media.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("Media", tempTitle));
                }
                // MediaType is always written as its enum name. The reader recognises only Print,
                // Online, MK and CD, and for any other name it leaves the value a new Bibliography
                // holds.
                jsonCollection2.Add(new JsonStringValue("MediaType", model.MediaType.ToString()));
                // Volume, Issue, PageScope and Country are written without the quote swap, and the
                // reader does no token replacement on them either.
                if (model.Volume != null && model.Volume != "")
                {
                    jsonCollection2.Add(new JsonStringValue("Volume", model.Volume));
                }
                if (model.Issue != null && model.Issue != "")
                {
                    jsonCollection2.Add(new JsonStringValue("Issue", model.Issue));
                }
                if (model.PageScope != null && model.PageScope != "")
                {
                    jsonCollection2.Add(new JsonStringValue("PageScope", model.PageScope));
                }
                if (model.Country != null && model.Country != "")
                {
                    jsonCollection2.Add(new JsonStringValue("Country", model.Country));
                }
                if (model.Place != null && model.Place != "")
                {
                    string tempTitle = model.Place;
                    if (model.Place.Contains("\""))
                    {
                        tempTitle = model.Place.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("Place", tempTitle));
                }
                if (model.Press != null && model.Press != "")
                {
                    string tempTitle = model.Press;
                    if (model.Press.Contains("\""))
                    {
                        tempTitle = model.Press.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("Press", tempTitle));
                }
                // Version and Prints are nullable. A value of 0 is treated like null and not
                // written, so a stored 0 comes back as whatever a new Bibliography holds. A
                // non-zero value is written as a JSON number, which the reader parses from its
                // text with int.Parse.
                if(model.Version!=null && model.Version!=0)
                {
                    jsonCollection2.Add(new JsonNumericValue("Version", model.Version.Value));
                }
                if (model.Prints != null && model.Prints != 0)
                {
                    jsonCollection2.Add(new JsonNumericValue("Prints", model.Prints.Value));
                }
                if (model.ISSN != null && model.ISSN != "")
                {
                    string tempTitle = model.ISSN;
                    if (model.ISSN.Contains("\""))
                    {
                        tempTitle = model.ISSN.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("ISSN", tempTitle));
                }
                if (model.DOI != null && model.DOI != "")
                {
                    string tempTitle = model.DOI;
                    if (model.DOI.Contains("\""))
                    {
                        tempTitle = model.DOI.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("DOI", tempTitle));
                }
                // Once a date is non-null, it is written through ToShortDateString. This drops the
                // time of day and uses the current culture's short date pattern. The reader calls
                // DateTime.Parse, also under the current culture. So text written with a day-first
                // pattern, such as 02/03 for the 2nd of March, reads back as the 3rd of February
                // under a month-first culture.
                if (model.AccessedDate != null && model.AccessedDate != null && model.AccessedDate.ToString() != "")
                {
                    jsonCollection2.Add(new JsonStringValue("AccessedDate", model.AccessedDate.Value.ToShortDateString()));
                }
                if (model.PrintDate != null && model.PrintDate != null && model.PrintDate.ToString() != "")
                {
                    jsonCollection2.Add(new JsonStringValue("PrintDate", model.PrintDate.Value.ToShortDateString()));
                }
                if (model.PublishDate != null && model.PublishDate != null && model.PublishDate.ToString() != "")
                {
                   jsonCollection2.Add(new JsonStringValue("PublishDate", model.PublishDate.Value.ToShortDateString()));
                }
                if (model.ModifiedDate != null && model.ModifiedDate != null && model.ModifiedDate.ToString() != "")
                {
                    jsonCollection2.Add(new JsonStringValue("ModifiedDate", model.ModifiedDate.Value.ToShortDateString()));
                }
                if (model.Url != null && model.Url != "")
                {
                    string tempTitle = model.Url;
                    if (model.Url.Contains("\""))
                    {
                        tempTitle = model.Url.Replace("\"", QuotationMark);
                    }
                    jsonCollection2.Add(new JsonStringValue("Url", tempTitle));
                }
                // Type and BibliographyId are always written as text. The reader passes Type to
                // Enum.Parse for BibliographyType and BibliographyId to new Guid, so their text
                // must fit those parsers.
                jsonCollection2.Add(new JsonStringValue("Type", model.Type.ToString()));
                jsonCollection2.Add(new JsonStringValue("BibliographyId", model.BibliographyId.ToString()));

                // Language is copied without the quote swap.
                if (model.Language != null && model.Language != "")
                {
                    jsonCollection2.Add(new JsonStringValue("Language", model.Language));
                }
                // Authors is written only when the array has at least one entry, so a null array
                // and an empty array both come back as an absent key.
                if (model.Authors != null && model.Authors.Length > 0)
                {
                    JsonArrayCollection jsonArray2 = new JsonArrayCollection();
                    for (int j = 0; j < model.Authors.Length; j++)
                    {
                        Author author = model.Authors[j];
                        JsonObjectCollection jsonCollection3 = new JsonObjectCollection();
                        // The five name fields of each author are always written, even when null.
                        // The quote swap is guarded by a null test because Contains would throw on
                        // a null string. A null name is written as a JSON null value.
                        string authorfirst = author.FirstName;
                        if (  authorfirst!=null && author.FirstName.Contains("\""))
                        {
                            authorfirst = author.FirstName.Replace("\"", QuotationMark);
                        }
                        jsonCollection3.Add(new JsonStringValue("FirstName", authorfirst));
                        string lastName = author.LastName;
                        if (lastName != null && author.LastName.Contains("\"") &&lastName!=null)
                        {
                            lastName = author.LastName.Replace("\"", QuotationMark);
                        }
                        jsonCollection3.Add(new JsonStringValue("LastName", lastName));
                        string middleName = author.MiddleName;
                        if (middleName != null && author.MiddleName.Contains("\"") &&middleName !=null)
                        {
                            middleName = author.MiddleName.Replace("\"", QuotationMark);
                        }
                        jsonCollection3.Add(new JsonStringValue("MiddleName", middleName));
                        string tempTitle1 = author.FullName;
                        if (tempTitle1 != null && author.FullName.Contains("\"") && tempTitle1!=null)
                        {
                            tempTitle1 = author.FullName.Replace("\"", QuotationMark);
                        }
                        jsonCollection3.Add(new JsonStringValue("FullName", tempTitle1));
                        string tempTitle2 = author.FullNameEn;
                        if (tempTitle2 != null && author.FullNameEn.Contains("\""))
                        {
                            tempTitle2 = author.FullNameEn.Replace("\"", QuotationMark);
                        }
                        jsonCollection3.Add(new JsonStringValue("FullNameEn", tempTitle2));
                        // IsOrganization and IsSpell are written as JSON booleans; the reader gets
                        // them back through Boolean.Parse on the token text.
                        jsonCollection3.Add(new JsonBooleanValue("IsOrganization", author.IsOrganization));
                        jsonCollection3.Add(new JsonBooleanValue("IsSpell", author.IsSpell));
                        // The Spell_ fields are written as given, with no quote swap, and the
                        // reader copies them back the same way.
                        jsonCollection3.Add(new JsonStringValue("Spell_FirstName",  author.Spell_FirstName));
                        jsonCollection3.Add(new JsonStringValue("Spell_LastName",  author.Spell_LastName));
                        jsonCollection3.Add(new JsonStringValue("Spell_MiddleName",author.Spell_MiddleName));
                        // Author objects keep the order of the Authors array.
                        jsonArray2.Add(jsonCollection3);
                    }
                    jsonCollection2.Add("Authors", jsonArray2);
                }
                // Year is written as the text of its value, so a Year of 7 becomes the string "7",
                // which the reader turns back with int.Parse.
                if (model.Year != null)
                {
                    jsonCollection2.Add(new JsonStringValue("Year", model.Year.ToString()));
                }
                // These four English-language fields use the same null-or-empty rule as the other
                // strings, but skip the quote swap.
                if (!string.IsNullOrEmpty(model.MediaEn))
                {
                    jsonCollection2.Add(new JsonStringValue("MediaEn", model.MediaEn));
                }
                if (!string.IsNullOrEmpty(model.PublisherEn))
                {
                    jsonCollection2.Add(new JsonStringValue("PublisherEn", model.PublisherEn));
                }
                if (!string.IsNullOrEmpty(model.PublisherAddressEn))
                {
                    jsonCollection2.Add(new JsonStringValue("PublisherAddressEn", model.PublisherAddressEn));
                }
                if (!string.IsNullOrEmpty(model.MediaAddressEn))
                {
                    jsonCollection2.Add(new JsonStringValue("MediaAddressEn", model.MediaAddressEn));
                }
                jsonArray1.Add(jsonCollection2);
            }
            jsonCollection1.Add("Bibliographys", jsonArray1);

            // JObject.ToString returns indented JSON text.
            return jsonCollection1.ToString();
        }

        /// <summary>
        /// Rebuilds a FieldData from text produced by ParseToString. Top-level keys are handled one
        /// at a time in document order, and any key not named in the switch is ignored. Any
        /// exception inside the try block makes the method return null instead of throwing.
        /// Examples are text that is not a JSON object, a FieldID that is not GUID text, or a
        /// Bibliographys value that is not an array.
        /// </summary>
        public FieldData ParseToFieldData(String str_Content)
        {
            // fd is created first, so keys missing from the text leave the values of a new
            // FieldData in place.
            FieldData fd = new FieldData();
            try
            {

                // JObject.Parse throws on empty text, malformed JSON or a root that is not an
                // object, such as an array; the catch block turns that into a null result.
                JsonObjectCollection jsonCalcolations = JsonObjectCollection.Parse(str_Content);

                for (int i = 0; i < jsonCalcolations.Count; i++)
                {
                    // ElementAt(i) takes the i-th property in document order. The switch compares
                    // its name case-sensitively.
                    JsonObject json = jsonCalcolations.Properties().ElementAt(i);
                    switch (json.Name)
                    {
                        case "FieldID":
                            // new Guid throws on text that is not a GUID, which ends the whole
                            // parse with a null result.
                            fd.FieldID =new Guid( json.Value.ToString());
                            break;
                        case "FieldCode":
                            fd.FieldCode = json.Value.ToString();
                            break;
                        case "showModels":
                            // The `as` cast gives null when the value is not a JSON array,
                            // including a JSON null, and the Count access below then throws, so
                            // the method returns null.
                            JsonArrayCollection jsonArrayfvalue = json.Value as JsonArrayCollection;

                            // A new list replaces whatever a new FieldData holds, so a present
                            // "showModels" key always yields a list, even an empty one.
                            fd.ShowModels = new List<ShowModel>();

                            for (int j = 0; j < jsonArrayfvalue.Count; j++)
                            {
                                // Each element must be a JSON object; any other element becomes
                                // null here, and the following Count access ends the parse with
                                // null.
                                JsonObjectCollection jsonCollections = jsonArrayfvalue[j] as JsonObjectCollection;
                                ShowModel model = new ShowModel();

                                for (int k = 0; k < jsonCollections.Count; k++)
                                {
                                    JsonObject json2 = jsonCollections.Properties().ElementAt(k);

                                    switch (json2.Name)
                                    {
                                        case "BibId":
                                            model.BibId =new Guid( json2.Value.ToString());
                                            break;
                                        case "PageText":
                                            if ((json2.Value) != null) {
                                                model.PageText = json2.Value.ToString();
                                            }
                                            break;
                                        case "IsShowAuthor":
                                            // The cast turns the token into a bool; a token that
                                            // cannot convert throws and makes the whole result
                                            // null.
                                            model.IsShowAuthor = (bool)json2.Value;
                                            break;
                                        case "IsShowYear":
                                            model.IsShowYear = (bool)json2.Value;
                                            break;
                                        case "IsShowPageScope":
                                            model.IsShowPageScope = (bool)json2.Value;
                                            break;
                                    }
                                }
                                fd.ShowModels.Add(model);
                            }
                            break;
                        case "Bibliographys":
                            // Same array rule as for showModels: a non-array value ends the parse
                            // with null, and a present key always replaces the list.
                            JsonArrayCollection jsonArrayfvalue1 = json.Value as JsonArrayCollection;

                            fd.Bibliographys = new List<Bibliography>();

                            for (int j = 0; j < jsonArrayfvalue1.Count; j++)
                            {
                                // Each bibliography entry must be a JSON object, as with the show
                                // entries.
                                JsonObjectCollection jsonCollections = jsonArrayfvalue1[j] as JsonObjectCollection;
                                Bibliography model = new Bibliography();

                                for (int k = 0; k < jsonCollections.Count; k++)
                                {
                                    JsonObject json2 = jsonCollections.Properties().ElementAt(k);

                                    switch (json2.Name)
                                   {
                                    case "Title":
                                        // ToString on a JSON string token returns the raw text
                                        // without surrounding quotes. The token replacement that
                                        // follows mirrors the writer, and the same pattern repeats
                                        // for each field the writer swaps.
                                        model.Title = json2.Value.ToString();
                                        if (model.Title.Contains(QuotationMark))
                                        {
                                            model.Title=model.Title.Replace(QuotationMark, "\"");
                                        }
                                        break;
                                    case "ForeignTitle":
                                        model.ForeignTitle = json2.Value.ToString();
                                        if (model.ForeignTitle.Contains(QuotationMark))
                                        {
                                            model.ForeignTitle = model.ForeignTitle.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "DutyPerson":
                                        model.DutyPerson = json2.Value.ToString();
                                        if (model.DutyPerson.Contains(QuotationMark))
                                        {
                                            model.DutyPerson = model.DutyPerson.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "Media":
                                            model.Media = json2.Value.ToString();
                                            if (model.Media.Contains(QuotationMark))
                                            {
                                                model.Media = model.Media.Replace(QuotationMark, "\"");
                                            }
                                            break;
                                        case "MediaType":
                                        string mediaTypeStr = json2.Value.ToString();
                                        // Names are compared case-sensitively; an unmatched name
                                        // leaves MediaType as set by new Bibliography().
                                        switch (mediaTypeStr)
                                        {
                                            case "Print":
                                                model.MediaType = Ixririo.EvleVo.Model.MediaType.Print;
                                                break;
                                            case "Online":
                                                model.MediaType = Ixririo.EvleVo.Model.MediaType.Online;
                                                break;
                                            case "MK":
                                                model.MediaType = Ixririo.EvleVo.Model.MediaType.MK;
                                                break;
                                            case "CD":
                                                model.MediaType = Ixririo.EvleVo.Model.MediaType.CD;
                                                break;
                                        }
                                            break;
                                        case "Volume":
                                        // Volume, Issue, PageScope and Country are copied as plain
                                        // text, matching the writer.
                                        model.Volume = json2.Value.ToString();
                                            break;
                                        case "Issue":
                                        model.Issue = json2.Value.ToString();
                                            break;
                                        case "PageScope":
                                        model.PageScope = json2.Value.ToString();
                                            break;
                                        case "Country":
                                        model.Country = json2.Value.ToString();
                                            break;
                                        case "Place":
                                        model.Place = json2.Value.ToString();
                                        if (model.Place.Contains(QuotationMark))
                                        {
                                            model.Place = model.Place.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "Press":
                                        model.Press = json2.Value.ToString();
                                        if (model.Press.Contains(QuotationMark))
                                        {
                                            model.Press = model.Press.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "Version":
                                        // int.Parse reads the number's text. Text with a fraction
                                        // or a value beyond the int range throws, and the whole
                                        // result becomes null.
                                        model.Version =int.Parse(json2.Value.ToString());
                                            break;
                                        case "Prints":
                                        model.Prints = int.Parse(json2.Value.ToString());
                                            break;
                                        case "ISSN":
                                        model.ISSN = json2.Value.ToString();
                                        if (model.ISSN.Contains(QuotationMark))
                                        {
                                            model.ISSN = model.ISSN.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "DOI":
                                        model.DOI = json2.Value.ToString();
                                        if (model.DOI.Contains(QuotationMark))
                                        {
                                            model.DOI = model.DOI.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "AccessedDate":
                                        // DateTime.Parse uses the current culture, so it only
                                        // reads back reliably under the culture the writer's
                                        // ToShortDateString used.
                                        model.AccessedDate =DateTime.Parse(json2.Value.ToString());
                                            break;
                                        case "PrintDate":
                                        model.PrintDate = DateTime.Parse(json2.Value.ToString());
                                        break;
                                        case "PublishDate":
                                        model.PublishDate = DateTime.Parse(json2.Value.ToString());
                                        break;
                                        case "ModifiedDate":
                                        model.ModifiedDate = DateTime.Parse(json2.Value.ToString());
                                            break;
                                        case "Url":
                                        model.Url = json2.Value.ToString();
                                        if (model.Url.Contains(QuotationMark))
                                        {
                                            model.Url = model.Url.Replace(QuotationMark, "\"");
                                        }
                                            break;
                                        case "Type":
                                        // Enum.Parse is case-sensitive and accepts a member name
                                        // or numeric text; an unknown name throws and ends the
                                        // parse with null.
                                        model.Type = (BibliographyType)Enum.Parse(typeof(BibliographyType), json2.Value.ToString());
                                            break;
                                        case "BibliographyId":
                                        model.BibliographyId =new Guid( json2.Value.ToString());
                                            break;
                                        case "Language":
                                        model.Language = json2.Value.ToString();
                                    break;
                                        case "Authors":
                                            // Same array rule as above. The authors are rebuilt in
                                            // array order, and the list is turned into an array
                                            // that replaces model.Authors.
                                            JsonArrayCollection jsonAuthors = json2.Value as JsonArrayCollection;
                                            List<Author> authorList = new List<Author>();

                                            for (int jj = 0; jj < jsonAuthors.Count; jj++)
                                            {
                                                Author author = new Author();
                                                JsonObjectCollection jsonCollections3 = jsonAuthors[jj] as JsonObjectCollection;
                                                for (int kk = 0; kk < jsonCollections3.Count; kk++)
                                                {
                                                    JsonObject json3 = jsonCollections3.Properties().ElementAt(kk);
                                                    switch (json3.Name)
                                                    {
                                                        case "FirstName":
                                                            // A JSON null gives empty text from ToString, so a
                                                            // null name written by ParseToString comes back as
                                                            // an empty string, not null.
                                                            author.FirstName = json3.Value.ToString();
                                                            if (author.FirstName.Contains(QuotationMark))
                                                            {
                                                                author.FirstName = author.FirstName.Replace(QuotationMark, "\"");
                                                            }
                                                            break;
                                                        case "LastName":
                                                            author.LastName = json3.Value.ToString();
                                                            if (author.LastName.Contains(QuotationMark))
                                                            {
                                                                author.LastName = author.LastName.Replace(QuotationMark, "\"");
                                                            }
                                                            break;
                                                        case "MiddleName":
                                                            author.MiddleName = json3.Value.ToString();
                                                            if (author.MiddleName.Contains(QuotationMark))
                                                            {
                                                                author.MiddleName = author.MiddleName.Replace(QuotationMark, "\"");
                                                            }
                                                            break;
                                                        case "FullName":
                                                            author.FullName = json3.Value.ToString();
                                                            if (author.FullName.Contains(QuotationMark))
                                                            {
                                                                author.FullName = author.FullName.Replace(QuotationMark, "\"");
                                                            }
                                                            break;
                                                        case "FullNameEn":
                                                            author.FullNameEn = json3.Value.ToString();
                                                            if (author.FullNameEn.Contains(QuotationMark))
                                                            {
                                                                author.FullNameEn = author.FullNameEn.Replace(QuotationMark, "\"");
                                                            }
                                                            break;
                                                        case "IsOrganization":
                                                            // A JSON boolean's text is True or False, and
                                                            // Boolean.Parse accepts either regardless of case;
                                                            // any other text throws and ends the parse with
                                                            // null.
                                                            author.IsOrganization = Boolean.Parse(json3.Value.ToString());
                                                            break;
                                                        case "IsSpell":
                                                            author.IsSpell = Boolean.Parse(json3.Value.ToString());
                                                            break;

                                                        case "Spell_FirstName":
                                                            // The Spell_ fields are copied without token
                                                            // replacement, matching the writer.
                                                            author.Spell_FirstName = json3.Value.ToString();
                                                            break;
                                                        case "Spell_LastName":
                                                            author.Spell_LastName = json3.Value.ToString();
                                                            break;
                                                        case "Spell_MiddleName":
                                                            author.Spell_MiddleName = json3.Value.ToString();
                                                            break;
                                                    }
                                                }
                                                authorList.Add(author);
                                            }
                                            model.Authors = authorList.ToArray();
                                            break;
                                        case "Year":
                                            // Parses the text written from Year; a non-numeric
                                            // value throws and ends the parse with null.
                                            model.Year = int.Parse(json2.Value.ToString());
                                            break;
                                        case "MediaEn":
                                            // The four English-language fields are copied without
                                            // token replacement, matching the writer.
                                            model.MediaEn = json2.Value.ToString();
                                            break;
                                        case "PublisherEn":
                                            model.PublisherEn = json2.Value.ToString();
                                            break;
                                        case "PublisherAddressEn":
                                            model.PublisherAddressEn = json2.Value.ToString();
                                            break;
                                        case "MediaAddressEn":
                                            model.MediaAddressEn = json2.Value.ToString();
                                            break;
                                    }
                                }
                                // Each Bibliography is added only after all its keys are read, so
                                // the list keeps the JSON array order.
                                fd.Bibliographys.Add(model);
                            }
                            break;
                    }
                }
            }
            catch {
                // Any exception above ends here. The partly filled FieldData is dropped, and the
                // caller gets null with no detail on which key failed.
                fd = null;
            }

            return fd;
        }
    }
}
