/*
 * A news item, added by the admin addnews action and listed by Home/about; each field must be
 * present for model validation to pass.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Web;

namespace Anime.Models
{
    public class about
    {
        [Required(ErrorMessage = "This field is Required ")]
        public int Id { get; set; }
        [DataType(DataType.Text)]
        [Required(ErrorMessage = "This field is Required ")]
        public string heading { get; set; }
        [Required(ErrorMessage = "This field is Required ")]
        [DataType(DataType.Text)]
        public string news { get; set; }
    }
}
