/*
 * Decides whether one bibliography record matches a search made of a requested type, a title and
 * an author-like parameter, and reports a title similarity score. Match applies its filters in
 * order: a null record fails, then a type check, then an author, media or ISSN check chosen by the
 * language flag and the requested type, then a similarity threshold on the titles. In "ctsystem"
 * mode names are compared character by character, with fallbacks through
 * PinYin.GetSamePinYinHanZiFromHanZi. In "nonctststem" mode the names are first reduced to
 * initials by GetAuthorNameFirstAbbreviateLetter. Only the first element of paramters is ever
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Has no fields; both methods work only on their arguments and on the static PinYin and
    /// StringTool helpers.
    /// </summary>
    public class MatchBibProcess
    {
        /// <summary>
        /// Returns true only when the record survives the type filter, the author stage and the
        /// title threshold. simility carries the StringTool.GetSimilarity score whenever the author
        /// stage passed, even if the threshold then rejects the record, and is 0 otherwise. A null
        /// or empty paramters skips the author stage. bibs, when given, is the whole candidate set;
        /// it only decides whether the type filter applies.
        /// </summary>
        public static bool Match(Ixririo.EvleVo.Model.BibliographyType type, string title, EvleVo.KMS.Clients.Model.Bibliography bibliography, string[] paramters, string language, int initialSimility, out int simility,Dictionary<int,EvleVo.KMS.Clients.Model.Bibliography>bibs=null)
        {
            // isMatch stays false unless some branch sets it, so any path that sets nothing
            // rejects the record. Such paths include an unrecognised language or an unlisted type.
            bool isMatch = false;
            // The out parameter has to be assigned before the early returns below, so it starts at
            // 0.
            simility = 0;
            if (bibliography == null)
                return isMatch;
            // Without a candidate set, the requested type is always enforced;
            // BibliographyType.None accepts any record type.
            if(bibs==null)
            {
                if (type!=Ixririo.EvleVo.Model.BibliographyType.None&&bibliography.Type != type)
                    return isMatch;
            }
            else if(bibs.Count>1)
            {
                // With a candidate set, the type filter applies only when the candidates do not
                // all share one type. For example, two Journal entries give one distinct type, so
                // a Report record is not rejected here. A set of 0 or 1 entries skips the type
                // check entirely.
                var typeList=new List<Ixririo.EvleVo.Model.BibliographyType>();
                foreach (var item in bibs)
                {
                    // Distinct types are collected by comparing their ToString text.
                    if (!typeList.Exists(t => t.ToString() == item.Value.Type.ToString()))
                        typeList.Add(item.Value.Type);
                }
                // The candidates mix types, so the same check as in the no-dictionary case
                // applies.
                if(typeList.Count>1)
                {
                    if (type != Ixririo.EvleVo.Model.BibliographyType.None && bibliography.Type != type)
                        return isMatch;
                }
            }
            #region 作者匹配
            // The author stage runs only when a search parameter exists. With a null or empty
            // array the record goes straight to the title check through the else at the end of
            // this region.
            if (paramters != null && paramters.Length > 0)
            {

                // The language is compared case-insensitively. If parameters are given and the
                // language is neither "ctsystem" nor "nonctststem", nothing sets isMatch and the
                // record is rejected.
                if (!string.IsNullOrEmpty(language) && language.ToLower().Equals("ctsystem"))
                {
                    // The switch uses the requested type argument, not bibliography.Type. With
                    // BibliographyType.None, or any type not listed, no case runs and the record
                    // is rejected.
                    switch (type)
                    {
                        //期刊/论文/报告/词典
                        case Ixririo.EvleVo.Model.BibliographyType.Journal:
                        case Ixririo.EvleVo.Model.BibliographyType.Degree:
                        case Ixririo.EvleVo.Model.BibliographyType.Report:
                        case Ixririo.EvleVo.Model.BibliographyType.Dictionary:
                            // A record that lists no authors passes the author filter; only
                            // records that do list authors must match one of them.
                            if (bibliography.Authors != null && bibliography.Authors.Length > 0)
                            {
                                // Authors are tried in order, and the loop stops at the first one
                                // that matches.
                                foreach (var author in bibliography.Authors)
                                {
                                    // The outer key is the query's length (1 to 4), not the
                                    // author's. An empty FullName maps to 0, and so does a query
                                    // over 4 characters; both skip straight to the substring
                                    // fallback after the switch. paramters[0] must be non-null
                                    // whenever an author has a name. Below, "lookup(q)" means the
                                    // result of PinYin.GetSamePinYinHanZiFromHanZi for query
                                    // character q; an author character is "in lookup(q)" when
                                    // IndexOf finds it.
                                    switch (string.IsNullOrEmpty(author.FullName) ? 0 : paramters[0].Length)
                                    {
                                        // One-character query. A one-character name matches if it
                                        // equals the query or is in lookup(query). Names of 4 or
                                        // more characters have no case and fall to the substring
                                        // fallback.
                                        case 1:
                                            switch (author.FullName.Length)
                                            {
                                                case 1:
                                                    if (paramters[0].Equals(author.FullName))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                            isMatch = true;
                                                    }
                                                    break;
                                                // For a two- or three-character name only its first
                                                // character counts: it must occur in the
                                                // one-character query or be in lookup(query). So
                                                // query X matches author XY or XYZ.
                                                case 2:
                                                    if (paramters[0].IndexOf(author.FullName[0]) != -1)
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                            isMatch = true;
                                                    }
                                                    break;
                                                case 3:
                                                    if (paramters[0].IndexOf(author.FullName[0]) != -1)
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                            isMatch = true;
                                                    }
                                                    break;
                                            }
                                            break;
                                        // Two-character query. A one-character author name matches
                                        // if it appears anywhere in the query.
                                        case 2:
                                            switch (author.FullName.Length)
                                            {
                                                case 1:
                                                    if (paramters[0].Contains(author.FullName))
                                                        isMatch = true;
                                                    break;
                                                case 2:
                                                        // Both author characters must occur in the query in
                                                        // either order, so query AB matches author BA.
                                                        // Otherwise the check goes position by position:
                                                        // author[0] in lookup(query[0]) and author[1] in
                                                        // lookup(query[1]).
                                                        if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))))
                                                            isMatch = true;
                                                    else
                                                        {
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1)
                                                                isMatch = true;
                                                        }
                                                    break;
                                                case 3:
                                                        // Containment is reversed here: the three-character
                                                        // name must contain both query characters, so query
                                                        // AC matches author ABC.
                                                        if (author.FullName.Contains(paramters[0].Substring(0, 1)) && author.FullName.Contains(paramters[0].Substring(1, 1)))
                                                            isMatch = true;
                                                    else
                                                    {
                                                        // Every phonetic fallback in this branch first
                                                        // requires author[0] in lookup(query[0]). Here
                                                        // query[1] may then pair with either author[1] or
                                                        // author[2].
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                            {
                                                                if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1)
                                                                {
                                                                    isMatch = true;
                                                                }

                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                        // Three-character query. Author names of 1 character, or
                                        // of 5 or more, have no case and go to the fallback after
                                        // the switch.
                                        case 3:
                                            switch (author.FullName.Length)
                                            {
                                                case 2:
                                                    // Both characters of a two-character name must occur
                                                    // in the query. Otherwise author[0] must be in
                                                    // lookup(query[0]), and author[1] in the lookup of
                                                    // query[1] or query[2].
                                                    if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1)
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                                case 3:
                                                    // Any two of the author's three characters found in
                                                    // the query are enough; the grouping of && and ||
                                                    // amounts to positions (0,1), (0,2) or (1,2). For
                                                    // example, query ABD against author ABC finds
                                                    // positions 0 and 1, so it matches.
                                                    if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))) || (paramters[0].Contains(author.FullName.Substring(0, 1)) && paramters[0].Contains(author.FullName.Substring(2, 1)) || (paramters[0].Contains(author.FullName.Substring(1, 1)) && paramters[0].Contains(author.FullName.Substring(2, 1)))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            // Past the first-character check, one hit is enough:
                                                            // query[1] or query[2] whose lookup holds author[1]
                                                            // or author[2].
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1)
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                                case 4:
                                                    // A four-character name must contain all three query
                                                    // characters. Failing that, query[1] and query[2]
                                                    // must pair in order with author positions (1,2),
                                                    // (1,3) or (2,3).
                                                    if (author.FullName.Contains(paramters[0].Substring(0, 1)) && (author.FullName.Contains(paramters[0].Substring(1, 1))) && author.FullName.Contains(paramters[0].Substring(2, 1)))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 || (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1))
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                        // Four-character query, compared with author names of 2 to
                                        // 5 characters.
                                        case 4:
                                            switch (author.FullName.Length)
                                            {
                                                case 2:
                                                    // Both author characters must occur in the query.
                                                    if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            // Once the first characters agree, author[1] only
                                                            // has to be in the lookup of any of query[1],
                                                            // query[2] or query[3].
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[1]) != -1)
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                                case 3:
                                                    // All three author characters must occur in the
                                                    // query, in any order.
                                                    if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))) && (paramters[0].Contains(author.FullName.Substring(2, 1))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            // author[1] and author[2] must be matched in order
                                                            // by the query pairs (1,2), (1,3) or (2,3).
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 || (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[2]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[2]) != -1))
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                                case 4:
                                                    // Any three of the author's four characters found in
                                                    // the query are enough. The groups checked are
                                                    // positions (0,1,2), (0,1,3), (0,2,3) and (1,2,3).
                                                    if (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))) && (paramters[0].Contains(author.FullName.Substring(2, 1))) || (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(1, 1))) && (paramters[0].Contains(author.FullName.Substring(3, 1))) || (paramters[0].Contains(author.FullName.Substring(0, 1)) && (paramters[0].Contains(author.FullName.Substring(2, 1))) && (paramters[0].Contains(author.FullName.Substring(3, 1))) || (paramters[0].Contains(author.FullName.Substring(1, 1))) && (paramters[0].Contains(author.FullName.Substring(2, 1))) && (paramters[0].Contains(author.FullName.Substring(3, 1))))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            // After the first-character check, one of the listed
                                                            // pairs must hold. In each pair a later query
                                                            // character goes with a later author character.
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1||(PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) !=-1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1|| PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[2]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1))
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                                case 5:
                                                    // Containment is reversed for a five-character name:
                                                    // it must contain any three of the four query
                                                    // characters.
                                                    if (author.FullName.Contains(paramters[0].Substring(0, 1)) && (author.FullName.Contains(paramters[0].Substring(1, 1))) && (author.FullName.Contains(paramters[0].Substring(2, 1))) || (author.FullName.Contains(paramters[0].Substring(0, 1)) && (author.FullName.Contains(paramters[0].Substring(1, 1))) && (author.FullName.Contains(paramters[0].Substring(3, 1))) || (author.FullName.Contains(paramters[0].Substring(0, 1)) && (author.FullName.Contains(paramters[0].Substring(2, 1))) && (author.FullName.Contains(paramters[0].Substring(3, 1))) || (author.FullName.Contains(paramters[0].Substring(1, 1))) && (author.FullName.Contains(paramters[0].Substring(2, 1))) && (author.FullName.Contains(paramters[0].Substring(3, 1))))))
                                                        isMatch = true;
                                                    else
                                                    {
                                                        if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][0]).IndexOf(author.FullName[0]) != -1)
                                                        {
                                                            // After the first-character check, the record
                                                            // matches if any one of the long list of
                                                            // query/author position pairs below holds. The pairs
                                                            // use query positions 1 to 3 and author positions 1
                                                            // to 4.
                                                            if (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 || (PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[3]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[2]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][1]).IndexOf(author.FullName[3]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[1]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[3]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[2]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1 || PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][2]).IndexOf(author.FullName[3]) != -1 && PinYin.GetSamePinYinHanZiFromHanZi(paramters[0][3]).IndexOf(author.FullName[4]) != -1))
                                                            {
                                                                isMatch = true;
                                                            }

                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                    }
                                    // Once a length rule has matched, the remaining authors are
                                    // not scanned.
                                    if (isMatch)
                                        break;
                                    // This is the fallback for any author the length rules did not
                                    // match, and it is case-insensitive. The author matches if the
                                    // full name contains the query, or if the first, last or
                                    // middle name equals it. For example, query "li" matches full
                                    // name "Li Wei" by containment, even though a 6-character name
                                    // has no length rule.
                                    if ((!string.IsNullOrEmpty(author.FullName) && author.FullName.ToLower().Contains(paramters[0].ToLower())) || (!string.IsNullOrEmpty(author.FirstName) && author.FirstName.ToLower() == paramters[0].ToLower()) || (!string.IsNullOrEmpty(author.LastName) && author.LastName.ToLower() == paramters[0].ToLower()) || (!string.IsNullOrEmpty(author.MiddleName) && author.MiddleName.ToLower() == paramters[0].ToLower()))
                                    {
                                        isMatch = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // No author list, so the author filter does not exclude the
                                // record.
                                isMatch = true;
                            }
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Newspaper://报纸
                            // For newspapers the parameter is compared with Media, needing exact
                            // equality ignoring case, and authors are not consulted.
                            if (!string.IsNullOrEmpty(bibliography.Media) && bibliography.Media.ToLower() == paramters[0].ToLower())
                            {
                                isMatch = true;
                                break;
                            }
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.GBT_7714_2005://国标
                            // For the GBT_7714_2005 type the parameter is compared with ISSN
                            // instead, again exact equality ignoring case.
                            if (!string.IsNullOrEmpty(bibliography.ISSN) && bibliography.ISSN.ToLower() == paramters[0].ToLower())
                            {
                                isMatch = true;
                                break;
                            }
                            break;

                    }
                }
                else if (!string.IsNullOrEmpty(language) && language.ToLower().Equals("nonctststem"))
                {
                    // The query is reduced to uppercase initials once, before the author loop. For
                    // example, "J. R. Smith" becomes "JRS".
                    var paramterParam =GetAuthorNameFirstAbbreviateLetter(paramters[0]);
                    // Type routing is the same as in the ctsystem branch; None or an unlisted type
                    // rejects the record.
                    switch (type)
                    {
                        //期刊/论文/报告/词典
                        case Ixririo.EvleVo.Model.BibliographyType.Journal:
                        case Ixririo.EvleVo.Model.BibliographyType.Degree:
                        case Ixririo.EvleVo.Model.BibliographyType.Report:
                        case Ixririo.EvleVo.Model.BibliographyType.Dictionary:
                            if (bibliography.Authors != null && bibliography.Authors.Length > 0)
                            {
                                foreach (var author in bibliography.Authors)
                                {
                                    // Each author's FullName is reduced the same way, so the
                                    // comparisons below are between uppercase initial strings. A
                                    // null or empty name gives an empty string.
                                    var authorTemp = GetAuthorNameFirstAbbreviateLetter(author.FullName);
                                    // The outer key here is the number of author initials (1 to
                                    // 4), which is the reverse of the ctsystem branch. Any other
                                    // count, including 0, skips to the fallback.
                                    switch (authorTemp.Length)
                                    {
                                        case 1:
                                            // One author initial: it must equal a one-initial
                                            // query, or appear in a query of 2 or 3 initials. For
                                            // example, author "Smith" (S) matches query "J. Smith"
                                            // (JS).
                                            switch (paramterParam.Length)
                                            {
                                                case 1:
                                                    if (authorTemp == paramterParam)
                                                        isMatch = true;
                                                    break;
                                                case 2:
                                                    if (paramterParam.Contains(authorTemp.Substring(0,1)))
                                                        isMatch = true;
                                                    break;
                                                case 3:
                                                    if (paramterParam.Contains(authorTemp.Substring(0, 1)))
                                                        isMatch = true;
                                                    break;
                                            }
                                            break;
                                        case 2:
                                            // Two author initials. A query of 1 or 2 initials must
                                            // be found inside them; a query of 3 initials must
                                            // contain both.
                                            switch (paramterParam.Length)
                                            {
                                                case 1:
                                                    if (authorTemp.Contains(paramterParam))
                                                        isMatch = true;
                                                    break;
                                                case 2:
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))))
                                                        isMatch = true;
                                                    break;
                                                case 3:
                                                    // For example, query "J. R. Smith" (JRS) against
                                                    // author "Smith, John" (SJ) finds S and J in the
                                                    // query and matches, whatever the order.
                                                    if (paramterParam.Contains(authorTemp.Substring(0, 1)) && (paramterParam.Contains(authorTemp.Substring(1, 1))))
                                                        isMatch = true;
                                                    break;
                                            }
                                            break;
                                        case 3:
                                            // Three author initials. Queries of 1 to 3 initials
                                            // must be contained in them; a four-initial query must
                                            // hold all three.
                                            switch (paramterParam.Length)
                                            {
                                                case 1:
                                                    if (authorTemp.Contains(paramterParam))
                                                        isMatch = true;
                                                    break;
                                                case 2:
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))))
                                                        isMatch = true;
                                                    break;
                                                case 3:
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))) && (authorTemp.Contains(paramterParam.Substring(2, 1))))
                                                        isMatch = true;
                                                    break;
                                                case 4:
                                                    if(paramterParam.Contains(authorTemp.Substring(0, 1)) && (paramterParam.Contains(authorTemp.Substring(1, 1))) && (paramterParam.Contains(authorTemp.Substring(2, 1))))
                                                        isMatch = true;
                                                    break;
                                            }
                                            break;
                                        case 4:
                                            // Four author initials. Queries of 1 to 3 initials
                                            // must be found among them.
                                            switch (paramterParam.Length)
                                            {
                                                case 1:
                                                    if (authorTemp.Contains(paramterParam) )
                                                        isMatch = true;
                                                    break;
                                                case 2:
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))) )
                                                        isMatch = true;
                                                    break;
                                                case 3:
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))) && (authorTemp.Contains(paramterParam.Substring(2, 1))))
                                                        isMatch = true;
                                                    break;
                                                case 4:
                                                    // With four query initials, only the first three are
                                                    // required to appear among the author's.
                                                    if (authorTemp.Contains(paramterParam.Substring(0, 1)) && (authorTemp.Contains(paramterParam.Substring(1, 1))) && (authorTemp.Contains(paramterParam.Substring(2, 1))))
                                                        isMatch = true;
                                                    break;
                                                case 5:
                                                    // A five-initial query must contain all four of the
                                                    // author's initials.
                                                    if (paramterParam.Contains(authorTemp.Substring(0, 1)) && (paramterParam.Contains(authorTemp.Substring(1, 1))) && (paramterParam.Contains(authorTemp.Substring(2, 1))) && (paramterParam.Contains(authorTemp.Substring(3, 1))))
                                                        isMatch = true;
                                                    break;
                                            }
                                            break;
                                    }
                                    if (isMatch)
                                        break;
                                    // The fallback is the same as in the ctsystem branch. It uses
                                    // the raw parameter text, not the initials.
                                    if ((!string.IsNullOrEmpty(author.FullName) && author.FullName.ToLower().Contains(paramters[0].ToLower())) || (!string.IsNullOrEmpty(author.FirstName) && author.FirstName.ToLower() == paramters[0].ToLower()) || (!string.IsNullOrEmpty(author.LastName) && author.LastName.ToLower() == paramters[0].ToLower()) || (!string.IsNullOrEmpty(author.MiddleName) && author.MiddleName.ToLower() == paramters[0].ToLower()))
                                    {
                                        isMatch = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // No author list, so the record passes the author filter.
                                isMatch = true;
                            }
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Newspaper://报纸
                            // Newspaper records compare the parameter with Media, as in the
                            // ctsystem branch.
                            if (!string.IsNullOrEmpty(bibliography.Media) && bibliography.Media.ToLower() == paramters[0].ToLower())
                            {
                                isMatch = true;
                                break;
                            }
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.GBT_7714_2005://国标
                            // GBT_7714_2005 records compare the parameter with ISSN.
                            if (!string.IsNullOrEmpty(bibliography.ISSN) && bibliography.ISSN.ToLower() == paramters[0].ToLower())
                            {
                                isMatch = true;
                                break;
                            }
                            break;

                    }
                }
            }
            else
            {
                // No search parameter, so the author stage is skipped and only the title threshold
                // decides.
                isMatch = true;
            }
            #endregion
            // The title is scored only for records that passed the earlier stages; for the rest,
            // simility stays 0.
            if (isMatch)
            {
                // Both titles go through StringTool.RemovePunctuatorsSpaceAndToLower before
                // StringTool.GetSimilarity scores them.
                simility = StringTool.GetSimilarity(StringTool.RemovePunctuatorsSpaceAndToLower(title), StringTool.RemovePunctuatorsSpaceAndToLower(bibliography.Title));
                // The threshold is strict: the score must exceed initialSimility. With
                // initialSimility 80, a score of 80 is rejected and 81 is accepted.
                if (simility <= initialSimility)
                    isMatch = false;
            }

            return isMatch;
        }
        /// <summary>
        /// 获取作者名首字母大写
        /// </summary>
        /// <param name="authorFullName"></param>
        /// <returns></returns>
        static string GetAuthorNameFirstAbbreviateLetter(string authorFullName)
        {
            // Splits on ASCII and full-width commas, the ASCII period and ideographic full stop,
            // ASCII and ideographic spaces, and ASCII and full-width hyphens. It then concatenates
            // the first character of each piece and uppercases the result. For example, "zhang
            // san-feng" gives "ZSF" and "Smith, John" gives "SJ". A null or empty name gives an
            // empty string.
            string tempString = string.Empty;
            if (!string.IsNullOrEmpty(authorFullName))
            {
               
                        // RemoveEmptyEntries drops empty pieces, such as the one between ", " in
                        // "Smith, John". So every piece has at least one character for
                        // Substring(0, 1).
                        var ss = authorFullName.Split(new char[] { ',', '，', '.', '。', ' ', '　', '-', '－' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in ss)
                        {
                            tempString += item.Substring(0, 1);
                        }
            }
            // Uppercasing at the end lets Match compare initials without regard to the case of the
            // input names.
            return tempString.ToUpper();
        }
    }
}
