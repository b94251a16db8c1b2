/*
 * Reads and writes rows of ldp_classif_fisc, a table keyed by ClassFiscal with a Descricao column,
 * through the properties of one instance. Localizar fills DsClassifFisc and copies the found row
 * into the properties. Modificar only passes Validar after that dataset holds a row. Incluir
 * passes only when the key is not stored yet. IncluiDados drives the cycle for one fixed-width
 * import line: it deletes on operation "D", otherwise it looks the key up and then inserts or
 * updates. Each public operation clears Erros first and signals failure with false, so callers
 * read Erro right after the call.
 */
using System;




namespace Tabelas
{
    public class ClassifFisc
    {
#region Atributos

        /// <summary>
        /// Every method rebuilds Sql before running it, so its value between calls means nothing;
        /// Validar overwrites it with its duplicate check before Incluir assigns the INSERT.
        /// </summary>
        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Holds the last result of Localizar or Pesquisa; Validar("mod") reads only this dataset,
        /// not the database, to decide whether Modificar may run.
        /// </summary>
        private System.Data.DataSet DsClassifFisc = new System.Data.DataSet();
        /// <summary>
        /// Shared by every method and exposed through Erro; each entry is a message prefixed with
        /// the class and method that failed.
        /// </summary>
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        private string _ClassFiscal = "";
        private string _Descricao = "";
#endregion

#region Metodos

public bool Incluir( string Banco )
{this.Erros.Clear();

if( !this.Validar( "add" ,  Banco ) ){
return false;}
Sql = "INSERT INTO ldp_classif_fisc (ClassFiscal,Descricao)      VALUES                 (@ClassFiscal,@Descricao) ";        
this.dbAcess.addParam("@ClassFiscal" , this.ClassFiscal);
this.dbAcess.addParam("@Descricao" , this.Descricao);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("ClassifFisc.Incluir: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

public bool Modificar( string Banco )
{this.Erros.Clear();

if( !this.Validar( "mod" ,  Banco ) ){
return false;}
Sql = "UPDATE ldp_classif_fisc SET Descricao=@Descricao  WHERE ClassFiscal=@ClassFiscal";        
this.dbAcess.addParam("@ClassFiscal" , this.ClassFiscal);
this.dbAcess.addParam("@Descricao" , this.Descricao);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("ClassifFisc.Modificar: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

public bool Excluir( string Banco
 )
{this.Erros.Clear();

if( !this.Validar( "del" ,  Banco ) ){
return false;}
Sql = " DELETE FROM ldp_classif_fisc  WHERE ClassFiscal=@ClassFiscal " ;        
this.dbAcess.addParam("@ClassFiscal" , this.ClassFiscal);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("ClassifFisc.Excluir: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

/// <summary>
/// Checks only "add" and "mod". Any other status, such as "del" from Excluir, returns true with no
/// query.
/// </summary>
private bool Validar( string Status , string Banco )
{this.Erros.Clear();

if( Status == "mod" ){
if( this.DsClassifFisc.Tables.Count == 0 ){
this.Erros.Add("ClassifFisc.Validar: O Metodo Localizar deve ser executado antes do Modificar");
return false;}
if( DsClassifFisc.Tables[0].Rows.Count == 0 ){
this.Erros.Add("ClassifFisc.Validar: ClassifFisc nao encontrado");
return false;}
}if( Status == "add" ){

System.Data.DataSet ds = new System.Data.DataSet();

// Quotes are doubled before the key is embedded, so a key O'B is sent as 'O''B'.
Sql = "SELECT ClassFiscal FROM ldp_classif_fisc  WHERE ClassFiscal='" + this.ClassFiscal.ToString().Replace("'", "''") + "' ";
ds = dbAcess.execSql(Sql , Banco );
if (this.dbAcess.Erros.Count > 0){
this.Erros.AddRange(dbAcess.Erros);
return false;}
if( ds.Tables[0].Rows.Count > 0 ){
this.Erros.Add("ClassifFisc.Validar: ClassifFisc ja cadastrado");
return false;}
}

return true;}

        /// <summary>
        /// Unlike the other reads, the key arrives as an int and is embedded without quotes. The
        /// result also replaces DsClassifFisc, which is the dataset Validar("mod") checks.
        /// </summary>
        public System.Data.DataSet Pesquisa( int classFiscal, string Banco
 ){
this.Erros.Clear();

Sql = "SELECT ClassFiscal FROM ldp_classif_fisc  WHERE ClassFiscal=" + classFiscal.ToString() + " " ;
this.DsClassifFisc = this.dbAcess.execSql(Sql , Banco );
if(this.dbAcess.Erros.Count > 0){
this.Erros.Add("ClassifFisc.Pesquisar: " + this.dbAcess.Erros[0].ToString());
return null;}
return this.DsClassifFisc;
}
public bool Localizar(  string Banco
 ){

// The dataset is reset first, so a failed lookup cannot leave an earlier row that would let
// Modificar pass.
this.DsClassifFisc = new System.Data.DataSet();
this.Erros.Clear();

Sql = "SELECT ClassFiscal,Descricao FROM ldp_classif_fisc  WHERE ClassFiscal= '" + this.ClassFiscal.ToString().Replace("'", "''") + "' " ;
this.DsClassifFisc = this.dbAcess.execSql(Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("ClassifFisc.Localizar: " + this.dbAcess.Erros[0].ToString());
return false;}
// On a hit, CarregaAtributos overwrites ClassFiscal and Descricao with the stored values.
if( !this.CarregaAtributos() ){
return false;}
return true;}

        public bool IncluiDados(System.Data.DataRow drDados, string Banco
 )
{
bool Existe = false;

        // A line shorter than 8 characters returns false with the message in Erro.
        try
        {
            // Characters 0 to 7 of Dados are the key; for example, a line "01012100Live horses..."
            // gives "01012100".
            this.ClassFiscal = this.Funcoes.getString(drDados["Dados"].ToString().Substring(0,8));
        }
        catch( Exception ex )
        {
            this.Erro.Clear();
            this.Erro.Add("ClassifFisc.IncluiDados: " + ex.Message.ToString());
            return false;
        }


// Deletion needs only the key, so the description is never parsed for "D" lines.
if( drDados["Operacao"].ToString() == "D" ){
if( !this.Excluir( Banco
 ) ){
return false;}
return true;}
if( this.Localizar(  Banco
 ) ){
Existe = true;}

try
{
        // Descricao is parsed after Localizar because a successful lookup overwrites it with the
        // stored text. It covers characters 8 to 42, so Dados needs at least 43 characters. A
        // shorter line fails here, after the lookup but before anything is written.
        this.Descricao = this.Funcoes.getString(drDados["Dados"].ToString().Substring(8,35));
}
catch( Exception ex ){

this.Erro.Add("ClassifFisc.IncluiDados: " + ex.Message.ToString());
return false;
}if( Existe == false ){
// When the lookup found nothing, its not-found message is discarded, because Incluir clears Erros
// before its own checks.
if( !this.Incluir( Banco
 ) ){
return false;}
}else{
if( !this.Modificar( Banco
 ) ){
return false;}
}
return true;}



#endregion

#region Propriedades

        public string ClassFiscal
        {
            set { _ClassFiscal = value; }
            get { return _ClassFiscal; }
        }

        public string Descricao
        {
            set { _Descricao = value; }
            get { return _Descricao; }
        }
        public System.Collections.ArrayList Erro
        {
            set { Erros = value; }
            get { return Erros; }
        }
    #endregion
    #region Metodos privados
        /// <summary>
        /// Both empty cases give the same message. The getString conversion is wrapped so that a
        /// column problem is reported through Erros instead of thrown.
        /// </summary>
        private bool CarregaAtributos()
        {
             if( this.DsClassifFisc.Tables.Count == 0 ){
                    this.Erros.Add("ClassifFisc.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

            if( DsClassifFisc.Tables[0].Rows.Count == 0 ){
                    this.Erros.Add("ClassifFisc.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

                try
                {
            this.ClassFiscal = this.Funcoes.getString(DsClassifFisc.Tables[0].Rows[0]["ClassFiscal"]);
            this.Descricao = this.Funcoes.getString(DsClassifFisc.Tables[0].Rows[0]["Descricao"]);
                }
                catch (Exception ex)
                {

                    this.Erros.Add("ClassifFisc.CarregaAtributos: " + ex.Message);
                    return false;
                }
            return true;
        }

        #endregion
    }
}
