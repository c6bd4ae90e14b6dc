namespace Quaberia.Core.Properties
{
    public partial class Resources
    {
        /// <summary>
        /// The ISO 3166-1 alpha-2 country codes as XML read into a DataSet by CountryHelper: one
        /// Country table with Name and Code columns.
        /// </summary>
        internal static string CountryISOCodes
        {
            get
            {
                return
@"<Countries>
  <Country><Name>Afghanistan</Name><Code>AF</Code></Country>
  <Country><Name>Aland Islands</Name><Code>AX</Code></Country>
  <Country><Name>Albania</Name><Code>AL</Code></Country>
  <Country><Name>Algeria</Name><Code>DZ</Code></Country>
  <Country><Name>American Samoa</Name><Code>AS</Code></Country>
  <Country><Name>Andorra</Name><Code>AD</Code></Country>
  <Country><Name>Angola</Name><Code>AO</Code></Country>
  <Country><Name>Anguilla</Name><Code>AI</Code></Country>
  <Country><Name>Antarctica</Name><Code>AQ</Code></Country>
  <Country><Name>Antigua and Barbuda</Name><Code>AG</Code></Country>
  <Country><Name>Argentina</Name><Code>AR</Code></Country>
  <Country><Name>Armenia</Name><Code>AM</Code></Country>
  <Country><Name>Aruba</Name><Code>AW</Code></Country>
  <Country><Name>Australia</Name><Code>AU</Code></Country>
  <Country><Name>Austria</Name><Code>AT</Code></Country>
  <Country><Name>Azerbaijan</Name><Code>AZ</Code></Country>
  <Country><Name>Bahamas</Name><Code>BS</Code></Country>
  <Country><Name>Bahrain</Name><Code>BH</Code></Country>
  <Country><Name>Bangladesh</Name><Code>BD</Code></Country>
  <Country><Name>Barbados</Name><Code>BB</Code></Country>
  <Country><Name>Belarus</Name><Code>BY</Code></Country>
  <Country><Name>Belgium</Name><Code>BE</Code></Country>
  <Country><Name>Belize</Name><Code>BZ</Code></Country>
  <Country><Name>Benin</Name><Code>BJ</Code></Country>
  <Country><Name>Bermuda</Name><Code>BM</Code></Country>
  <Country><Name>Bhutan</Name><Code>BT</Code></Country>
  <Country><Name>Bolivia</Name><Code>BO</Code></Country>
  <Country><Name>Bonaire, Sint Eustatius and Saba</Name><Code>BQ</Code></Country>
  <Country><Name>Bosnia and Herzegovina</Name><Code>BA</Code></Country>
  <Country><Name>Botswana</Name><Code>BW</Code></Country>
  <Country><Name>Bouvet Island</Name><Code>BV</Code></Country>
  <Country><Name>Brazil</Name><Code>BR</Code></Country>
  <Country><Name>British Indian Ocean Territory</Name><Code>IO</Code></Country>
  <Country><Name>Brunei Darussalam</Name><Code>BN</Code></Country>
  <Country><Name>Bulgaria</Name><Code>BG</Code></Country>
  <Country><Name>Burkina Faso</Name><Code>BF</Code></Country>
  <Country><Name>Burundi</Name><Code>BI</Code></Country>
  <Country><Name>Cabo Verde</Name><Code>CV</Code></Country>
  <Country><Name>Cambodia</Name><Code>KH</Code></Country>
  <Country><Name>Cameroon</Name><Code>CM</Code></Country>
  <Country><Name>Canada</Name><Code>CA</Code></Country>
  <Country><Name>Cayman Islands</Name><Code>KY</Code></Country>
  <Country><Name>Central African Republic</Name><Code>CF</Code></Country>
  <Country><Name>Chad</Name><Code>TD</Code></Country>
  <Country><Name>Chile</Name><Code>CL</Code></Country>
  <Country><Name>China</Name><Code>CN</Code></Country>
  <Country><Name>Christmas Island</Name><Code>CX</Code></Country>
  <Country><Name>Cocos (Keeling) Islands</Name><Code>CC</Code></Country>
  <Country><Name>Colombia</Name><Code>CO</Code></Country>
  <Country><Name>Comoros</Name><Code>KM</Code></Country>
  <Country><Name>Congo</Name><Code>CG</Code></Country>
  <Country><Name>Congo, Democratic Republic of the</Name><Code>CD</Code></Country>
  <Country><Name>Cook Islands</Name><Code>CK</Code></Country>
  <Country><Name>Costa Rica</Name><Code>CR</Code></Country>
  <Country><Name>Cote d'Ivoire</Name><Code>CI</Code></Country>
  <Country><Name>Croatia</Name><Code>HR</Code></Country>
  <Country><Name>Cuba</Name><Code>CU</Code></Country>
  <Country><Name>Curacao</Name><Code>CW</Code></Country>
  <Country><Name>Cyprus</Name><Code>CY</Code></Country>
  <Country><Name>Czech Republic</Name><Code>CZ</Code></Country>
  <Country><Name>Denmark</Name><Code>DK</Code></Country>
  <Country><Name>Djibouti</Name><Code>DJ</Code></Country>
  <Country><Name>Dominica</Name><Code>DM</Code></Country>
  <Country><Name>Dominican Republic</Name><Code>DO</Code></Country>
  <Country><Name>Ecuador</Name><Code>EC</Code></Country>
  <Country><Name>Egypt</Name><Code>EG</Code></Country>
  <Country><Name>El Salvador</Name><Code>SV</Code></Country>
  <Country><Name>Equatorial Guinea</Name><Code>GQ</Code></Country>
  <Country><Name>Eritrea</Name><Code>ER</Code></Country>
  <Country><Name>Estonia</Name><Code>EE</Code></Country>
  <Country><Name>Eswatini</Name><Code>SZ</Code></Country>
  <Country><Name>Ethiopia</Name><Code>ET</Code></Country>
  <Country><Name>Falkland Islands (Malvinas)</Name><Code>FK</Code></Country>
  <Country><Name>Faroe Islands</Name><Code>FO</Code></Country>
  <Country><Name>Fiji</Name><Code>FJ</Code></Country>
  <Country><Name>Finland</Name><Code>FI</Code></Country>
  <Country><Name>France</Name><Code>FR</Code></Country>
  <Country><Name>French Guiana</Name><Code>GF</Code></Country>
  <Country><Name>French Polynesia</Name><Code>PF</Code></Country>
  <Country><Name>French Southern Territories</Name><Code>TF</Code></Country>
  <Country><Name>Gabon</Name><Code>GA</Code></Country>
  <Country><Name>Gambia</Name><Code>GM</Code></Country>
  <Country><Name>Georgia</Name><Code>GE</Code></Country>
  <Country><Name>Germany</Name><Code>DE</Code></Country>
  <Country><Name>Ghana</Name><Code>GH</Code></Country>
  <Country><Name>Gibraltar</Name><Code>GI</Code></Country>
  <Country><Name>Greece</Name><Code>GR</Code></Country>
  <Country><Name>Greenland</Name><Code>GL</Code></Country>
  <Country><Name>Grenada</Name><Code>GD</Code></Country>
  <Country><Name>Guadeloupe</Name><Code>GP</Code></Country>
  <Country><Name>Guam</Name><Code>GU</Code></Country>
  <Country><Name>Guatemala</Name><Code>GT</Code></Country>
  <Country><Name>Guernsey</Name><Code>GG</Code></Country>
  <Country><Name>Guinea</Name><Code>GN</Code></Country>
  <Country><Name>Guinea-Bissau</Name><Code>GW</Code></Country>
  <Country><Name>Guyana</Name><Code>GY</Code></Country>
  <Country><Name>Haiti</Name><Code>HT</Code></Country>
  <Country><Name>Heard Island and McDonald Islands</Name><Code>HM</Code></Country>
  <Country><Name>Holy See</Name><Code>VA</Code></Country>
  <Country><Name>Honduras</Name><Code>HN</Code></Country>
  <Country><Name>Hong Kong</Name><Code>HK</Code></Country>
  <Country><Name>Hungary</Name><Code>HU</Code></Country>
  <Country><Name>Iceland</Name><Code>IS</Code></Country>
  <Country><Name>India</Name><Code>IN</Code></Country>
  <Country><Name>Indonesia</Name><Code>ID</Code></Country>
  <Country><Name>Iran</Name><Code>IR</Code></Country>
  <Country><Name>Iraq</Name><Code>IQ</Code></Country>
  <Country><Name>Ireland</Name><Code>IE</Code></Country>
  <Country><Name>Isle of Man</Name><Code>IM</Code></Country>
  <Country><Name>Israel</Name><Code>IL</Code></Country>
  <Country><Name>Italy</Name><Code>IT</Code></Country>
  <Country><Name>Jamaica</Name><Code>JM</Code></Country>
  <Country><Name>Japan</Name><Code>JP</Code></Country>
  <Country><Name>Jersey</Name><Code>JE</Code></Country>
  <Country><Name>Jordan</Name><Code>JO</Code></Country>
  <Country><Name>Kazakhstan</Name><Code>KZ</Code></Country>
  <Country><Name>Kenya</Name><Code>KE</Code></Country>
  <Country><Name>Kiribati</Name><Code>KI</Code></Country>
  <Country><Name>Korea, Democratic People's Republic of</Name><Code>KP</Code></Country>
  <Country><Name>Korea, Republic of</Name><Code>KR</Code></Country>
  <Country><Name>Kuwait</Name><Code>KW</Code></Country>
  <Country><Name>Kyrgyzstan</Name><Code>KG</Code></Country>
  <Country><Name>Lao People's Democratic Republic</Name><Code>LA</Code></Country>
  <Country><Name>Latvia</Name><Code>LV</Code></Country>
  <Country><Name>Lebanon</Name><Code>LB</Code></Country>
  <Country><Name>Lesotho</Name><Code>LS</Code></Country>
  <Country><Name>Liberia</Name><Code>LR</Code></Country>
  <Country><Name>Libya</Name><Code>LY</Code></Country>
  <Country><Name>Liechtenstein</Name><Code>LI</Code></Country>
  <Country><Name>Lithuania</Name><Code>LT</Code></Country>
  <Country><Name>Luxembourg</Name><Code>LU</Code></Country>
  <Country><Name>Macao</Name><Code>MO</Code></Country>
  <Country><Name>Madagascar</Name><Code>MG</Code></Country>
  <Country><Name>Malawi</Name><Code>MW</Code></Country>
  <Country><Name>Malaysia</Name><Code>MY</Code></Country>
  <Country><Name>Maldives</Name><Code>MV</Code></Country>
  <Country><Name>Mali</Name><Code>ML</Code></Country>
  <Country><Name>Malta</Name><Code>MT</Code></Country>
  <Country><Name>Marshall Islands</Name><Code>MH</Code></Country>
  <Country><Name>Martinique</Name><Code>MQ</Code></Country>
  <Country><Name>Mauritania</Name><Code>MR</Code></Country>
  <Country><Name>Mauritius</Name><Code>MU</Code></Country>
  <Country><Name>Mayotte</Name><Code>YT</Code></Country>
  <Country><Name>Mexico</Name><Code>MX</Code></Country>
  <Country><Name>Micronesia</Name><Code>FM</Code></Country>
  <Country><Name>Moldova</Name><Code>MD</Code></Country>
  <Country><Name>Monaco</Name><Code>MC</Code></Country>
  <Country><Name>Mongolia</Name><Code>MN</Code></Country>
  <Country><Name>Montenegro</Name><Code>ME</Code></Country>
  <Country><Name>Montserrat</Name><Code>MS</Code></Country>
  <Country><Name>Morocco</Name><Code>MA</Code></Country>
  <Country><Name>Mozambique</Name><Code>MZ</Code></Country>
  <Country><Name>Myanmar</Name><Code>MM</Code></Country>
  <Country><Name>Namibia</Name><Code>NA</Code></Country>
  <Country><Name>Nauru</Name><Code>NR</Code></Country>
  <Country><Name>Nepal</Name><Code>NP</Code></Country>
  <Country><Name>Netherlands</Name><Code>NL</Code></Country>
  <Country><Name>New Caledonia</Name><Code>NC</Code></Country>
  <Country><Name>New Zealand</Name><Code>NZ</Code></Country>
  <Country><Name>Nicaragua</Name><Code>NI</Code></Country>
  <Country><Name>Niger</Name><Code>NE</Code></Country>
  <Country><Name>Nigeria</Name><Code>NG</Code></Country>
  <Country><Name>Niue</Name><Code>NU</Code></Country>
  <Country><Name>Norfolk Island</Name><Code>NF</Code></Country>
  <Country><Name>North Macedonia</Name><Code>MK</Code></Country>
  <Country><Name>Northern Mariana Islands</Name><Code>MP</Code></Country>
  <Country><Name>Norway</Name><Code>NO</Code></Country>
  <Country><Name>Oman</Name><Code>OM</Code></Country>
  <Country><Name>Pakistan</Name><Code>PK</Code></Country>
  <Country><Name>Palau</Name><Code>PW</Code></Country>
  <Country><Name>Palestine, State of</Name><Code>PS</Code></Country>
  <Country><Name>Panama</Name><Code>PA</Code></Country>
  <Country><Name>Papua New Guinea</Name><Code>PG</Code></Country>
  <Country><Name>Paraguay</Name><Code>PY</Code></Country>
  <Country><Name>Peru</Name><Code>PE</Code></Country>
  <Country><Name>Philippines</Name><Code>PH</Code></Country>
  <Country><Name>Pitcairn</Name><Code>PN</Code></Country>
  <Country><Name>Poland</Name><Code>PL</Code></Country>
  <Country><Name>Portugal</Name><Code>PT</Code></Country>
  <Country><Name>Puerto Rico</Name><Code>PR</Code></Country>
  <Country><Name>Qatar</Name><Code>QA</Code></Country>
  <Country><Name>Reunion</Name><Code>RE</Code></Country>
  <Country><Name>Romania</Name><Code>RO</Code></Country>
  <Country><Name>Russian Federation</Name><Code>RU</Code></Country>
  <Country><Name>Rwanda</Name><Code>RW</Code></Country>
  <Country><Name>Saint Barthelemy</Name><Code>BL</Code></Country>
  <Country><Name>Saint Helena, Ascension and Tristan da Cunha</Name><Code>SH</Code></Country>
  <Country><Name>Saint Kitts and Nevis</Name><Code>KN</Code></Country>
  <Country><Name>Saint Lucia</Name><Code>LC</Code></Country>
  <Country><Name>Saint Martin (French part)</Name><Code>MF</Code></Country>
  <Country><Name>Saint Pierre and Miquelon</Name><Code>PM</Code></Country>
  <Country><Name>Saint Vincent and the Grenadines</Name><Code>VC</Code></Country>
  <Country><Name>Samoa</Name><Code>WS</Code></Country>
  <Country><Name>San Marino</Name><Code>SM</Code></Country>
  <Country><Name>Sao Tome and Principe</Name><Code>ST</Code></Country>
  <Country><Name>Saudi Arabia</Name><Code>SA</Code></Country>
  <Country><Name>Senegal</Name><Code>SN</Code></Country>
  <Country><Name>Serbia</Name><Code>RS</Code></Country>
  <Country><Name>Seychelles</Name><Code>SC</Code></Country>
  <Country><Name>Sierra Leone</Name><Code>SL</Code></Country>
  <Country><Name>Singapore</Name><Code>SG</Code></Country>
  <Country><Name>Sint Maarten (Dutch part)</Name><Code>SX</Code></Country>
  <Country><Name>Slovakia</Name><Code>SK</Code></Country>
  <Country><Name>Slovenia</Name><Code>SI</Code></Country>
  <Country><Name>Solomon Islands</Name><Code>SB</Code></Country>
  <Country><Name>Somalia</Name><Code>SO</Code></Country>
  <Country><Name>South Africa</Name><Code>ZA</Code></Country>
  <Country><Name>South Georgia and the South Sandwich Islands</Name><Code>GS</Code></Country>
  <Country><Name>South Sudan</Name><Code>SS</Code></Country>
  <Country><Name>Spain</Name><Code>ES</Code></Country>
  <Country><Name>Sri Lanka</Name><Code>LK</Code></Country>
  <Country><Name>Sudan</Name><Code>SD</Code></Country>
  <Country><Name>Suriname</Name><Code>SR</Code></Country>
  <Country><Name>Svalbard and Jan Mayen</Name><Code>SJ</Code></Country>
  <Country><Name>Sweden</Name><Code>SE</Code></Country>
  <Country><Name>Switzerland</Name><Code>CH</Code></Country>
  <Country><Name>Syrian Arab Republic</Name><Code>SY</Code></Country>
  <Country><Name>Taiwan</Name><Code>TW</Code></Country>
  <Country><Name>Tajikistan</Name><Code>TJ</Code></Country>
  <Country><Name>Tanzania</Name><Code>TZ</Code></Country>
  <Country><Name>Thailand</Name><Code>TH</Code></Country>
  <Country><Name>Timor-Leste</Name><Code>TL</Code></Country>
  <Country><Name>Togo</Name><Code>TG</Code></Country>
  <Country><Name>Tokelau</Name><Code>TK</Code></Country>
  <Country><Name>Tonga</Name><Code>TO</Code></Country>
  <Country><Name>Trinidad and Tobago</Name><Code>TT</Code></Country>
  <Country><Name>Tunisia</Name><Code>TN</Code></Country>
  <Country><Name>Turkey</Name><Code>TR</Code></Country>
  <Country><Name>Turkmenistan</Name><Code>TM</Code></Country>
  <Country><Name>Turks and Caicos Islands</Name><Code>TC</Code></Country>
  <Country><Name>Tuvalu</Name><Code>TV</Code></Country>
  <Country><Name>Uganda</Name><Code>UG</Code></Country>
  <Country><Name>Ukraine</Name><Code>UA</Code></Country>
  <Country><Name>United Arab Emirates</Name><Code>AE</Code></Country>
  <Country><Name>United Kingdom</Name><Code>GB</Code></Country>
  <Country><Name>United States</Name><Code>US</Code></Country>
  <Country><Name>United States Minor Outlying Islands</Name><Code>UM</Code></Country>
  <Country><Name>Uruguay</Name><Code>UY</Code></Country>
  <Country><Name>Uzbekistan</Name><Code>UZ</Code></Country>
  <Country><Name>Vanuatu</Name><Code>VU</Code></Country>
  <Country><Name>Venezuela</Name><Code>VE</Code></Country>
  <Country><Name>Viet Nam</Name><Code>VN</Code></Country>
  <Country><Name>Virgin Islands, British</Name><Code>VG</Code></Country>
  <Country><Name>Virgin Islands, U.S.</Name><Code>VI</Code></Country>
  <Country><Name>Wallis and Futuna</Name><Code>WF</Code></Country>
  <Country><Name>Western Sahara</Name><Code>EH</Code></Country>
  <Country><Name>Yemen</Name><Code>YE</Code></Country>
  <Country><Name>Zambia</Name><Code>ZM</Code></Country>
  <Country><Name>Zimbabwe</Name><Code>ZW</Code></Country>
</Countries>";
            }
        }
    }
}
