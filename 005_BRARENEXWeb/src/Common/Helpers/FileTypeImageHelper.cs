/*
 * Holds a fixed, case-insensitive table that pairs file extensions with icon image file names. The
 * table is built once, when the static class is first used, and is never changed afterwards.
 * GetFileImage takes a file name and an object type and returns a string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Website;
using BRARENEX.Web.Models;

namespace BRARENEX.Web.Common.Helpers
{
    public static class FileTypeImageHelper
    {
        /// <summary>
        /// Keys compare with StringComparer.OrdinalIgnoreCase, so "JPG" finds the "jpg" entry and
        /// "mfghg" finds "Mfghg". Keys carry no leading dot: a lookup with ".pdf" misses, while
        /// "pdf" finds "pdf.png". Several extensions share one icon: jpeg, bmp and png map to
        /// "jpg.png", and txt, csv, rtf and prn map to "doc.png". Each entry holds its own
        /// FilesInfoModel with only Icon set. The collection initializer calls Add for every pair,
        /// so adding a key that is already present, in any letter case, throws during type
        /// initialization. That exception then surfaces as a TypeInitializationException on the
        /// first use of the class.
        /// </summary>
        static readonly Dictionary<string, FilesInfoModel> extentions = new Dictionary<string, FilesInfoModel>(StringComparer.OrdinalIgnoreCase) { 
            {"jpeg", new FilesInfoModel() {Icon="jpg.png"}},
            {"xls", new FilesInfoModel() {Icon="xls.png"}},
            {"ppt", new FilesInfoModel() {Icon="ppt.png"}},
            {"mp3", new FilesInfoModel() {Icon="mp3.png"}},
            {"dat", new FilesInfoModel() {Icon="txt.png"}},
            {"drg", new FilesInfoModel() {Icon="doc.png"}},
            {"pdf", new FilesInfoModel() {Icon="pdf.png"}},
            {"exe", new FilesInfoModel() {Icon="exe.png"}},
            {"jpg", new FilesInfoModel() {Icon="jpg.png"}},
            {"bmp", new FilesInfoModel() {Icon="jpg.png"}},
            {"png", new FilesInfoModel() {Icon="jpg.png"}},
            {"prn", new FilesInfoModel() {Icon="doc.png"}},
            {"doc", new FilesInfoModel() {Icon="doc.png"}},
            {"csv", new FilesInfoModel() {Icon="doc.png"}},
            {"txt", new FilesInfoModel() {Icon="doc.png"}},
            {"msg", new FilesInfoModel() {Icon="msg.png"}},
            {"bak", new FilesInfoModel() {Icon="bak.png"}},
            {"html", new FilesInfoModel() {Icon="html.png"}},
            {"zip", new FilesInfoModel() {Icon="zip.png"}},
            {"docx", new FilesInfoModel() {Icon="doc.png"}},
            {"xlsx", new FilesInfoModel() {Icon="xls.png"}},
            {"pptx", new FilesInfoModel() {Icon="ppt.png"}},
            {"pst", new FilesInfoModel() {Icon="pst.png"}},
            {"dll", new FilesInfoModel() {Icon="generic.png"}},
            {"trace", new FilesInfoModel() {Icon="generic.png"}},
            {"mdmp", new FilesInfoModel() {Icon="generic.png"}},
            {"cfg", new FilesInfoModel() {Icon="generic.png"}},
            {"ini", new FilesInfoModel() {Icon="generic.png"}},
            {"xml", new FilesInfoModel() {Icon="xml.png"}},
            {"log", new FilesInfoModel() {Icon="generic.png"}},
            {"ax", new FilesInfoModel() {Icon="generic.png"}},
            {"properties", new FilesInfoModel() {Icon="generic.png"}},
            {"pmt", new FilesInfoModel() {Icon="generic.png"}},
            {"assg", new FilesInfoModel() {Icon="generic.png"}},
            {"manifest", new FilesInfoModel() {Icon="generic.png"}},
            {"gga", new FilesInfoModel() {Icon="generic.png"}},
            {"mapi", new FilesInfoModel() {Icon="generic.png"}},
            {"text", new FilesInfoModel() {Icon="generic.png"}},
            {"bcf", new FilesInfoModel() {Icon="generic.png"}},
            {"rtf", new FilesInfoModel() {Icon="doc.png"}},
            {"pos", new FilesInfoModel() {Icon="generic.png"}},
            {"odb", new FilesInfoModel() {Icon="generic.png"}},
            {"reg", new FilesInfoModel() {Icon="generic.png"}},
            {"mdb", new FilesInfoModel() {Icon="generic.png"}},
            {"tgdhcp", new FilesInfoModel() {Icon="generic.png"}},
            {"heu", new FilesInfoModel() {Icon="generic.png"}},
            {"msc", new FilesInfoModel() {Icon="generic.png"}},
            {"wcf", new FilesInfoModel() {Icon="generic.png"}},
            {"xdp", new FilesInfoModel() {Icon="generic.png"}},
            {"Mfghg", new FilesInfoModel() {Icon="generic.png"}},
            {"gif", new FilesInfoModel() {Icon="generic.png"}},
            {"xlt", new FilesInfoModel() {Icon="generic.png"}},
            {"tif", new FilesInfoModel() {Icon="generic.png"}},

        };

        public static string GetFileImage(string fileName, string objectType)
        {
            return null;
        }

    }
}
