/*
 * Catalogue entry that AdminController adds and removes and HomeController lists; code is the
 * value kept in the session list and passed to Find.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Web;

namespace Anime.Models
{
    public class store
    {

        [Required(ErrorMessage = "This Field is Required")]
        [DataType(DataType.Text, ErrorMessage = "Enter valid Code")]
        public string code { get; set; }
        [Required(ErrorMessage = "This Field is Required")]
        public string name { get; set; }
        [Required(ErrorMessage = "This Field is Required")]
        public string category { get; set; }
        [Required(ErrorMessage = "This Field is Required")]
        public string discription { get; set; }
        /// <summary>
        /// Because image is required and validation runs before the upload loop, the add form must
        /// post a value here, which the saved file's /Files path then replaces.
        /// </summary>
        [Required(ErrorMessage = "This Field is Required")]
        public string image { get; set; }

    }
}
