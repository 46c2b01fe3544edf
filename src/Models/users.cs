/*
 * User account bound from the register, login and reset forms and stored in the users table.
 * username, kept unique by the register check, is the key every Find uses.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Web;

namespace Anime.Models
{
    public class users
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Please Enter First Name ")]
        public string firstname { get; set; }
        [Required(ErrorMessage = "Please Enter Last Name ")]
        public string lastname { get; set; }
        [Required(ErrorMessage = "Please Enter Email ")]
        [DataType(DataType.EmailAddress)]
        public string email { get; set; }
        [Required(ErrorMessage = "Please Enter Password ")]
        public string password { get; set; }
        [Required(ErrorMessage = "Please Enter Secret Question ")]
        [DataType(DataType.Text)]
        public string secretquestion { get; set; }
        [Required(ErrorMessage = "Please Enter Secret Answer ")]
        [DataType(DataType.Text)]
        public string secretanswer { get; set; }
        [Required(ErrorMessage = "Please Enter user name ")]
        [StringLength(20)]
        public string username { get; set; }
        public string profile { get; set; }
        /// <summary>
        /// Copies the given user's fields into the current session under spaced keys such as "User
        /// Name" and "ImagePath". It reads HttpContext.Current, so it works only during a request.
        /// The argument, not this instance, is copied; Login passes the matched row as both.
        /// </summary>
        internal void Session_Start(users u)
        {
            HttpContext.Current.Session["User Name"] = u.username;
            HttpContext.Current.Session["First Name"] = u.firstname;
            HttpContext.Current.Session["Last Name"] = u.lastname;
            HttpContext.Current.Session["Email Address"] = u.email;
            HttpContext.Current.Session["Password"] = u.password;
            HttpContext.Current.Session["ImagePath"] = u.profile;
        }
    }
}
