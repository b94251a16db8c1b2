/*
 * Keeps sop_dados_positivacao rows, each identified by seven columns (channel, region, area,
 * subchannel, sector, period, item) and holding one quantity, QtdePositivados. Callers set the key
 * properties, then call Localizar, Incluir, Modificar or Excluir. IncluiDados does this for one
 * import row: it parses a fixed-width Dados string into the properties, deletes on operation "D",
 * and otherwise inserts or updates depending on whether Localizar finds the key. Localizar here
 * only confirms that the row exists; it does not load values back into the properties. Errors go
 * to the shared Erros list, which each public call clears first.
 */
using System;


namespace Tabelas
{
    public class DadosPositivacao
    {
#region Atributos

        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Last result of Localizar or Pesquisa; Validar("mod") requires it to contain at least one
        /// row.
        /// </summary>
        private System.Data.DataSet DsDadosPositivacao = new System.Data.DataSet();
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        /// <summary>
        /// These seven fields together form the row key used in every WHERE clause; only
        /// QtdePositivados is ever updated.
        /// </summary>
        private string _CodCanal = "";
        private string _CodRegiao = "";
        private string _CodArea = "";
        private string _CodSubCanal = "";
        private string _CodSetor = "";
        private System.DateTime _Periodo;
        private string _ItCodigo = "";
        private decimal _QtdePositivados;
#endregion

#region Metodos

public bool Incluir( string Banco )
{this.Erros.Clear();

if( !this.Validar( "add" ,  Banco ) ){
return false;}
Sql = "INSERT INTO sop_dados_positivacao (CodCanal,CodRegiao, CodArea, CodSubCanal, CodSetor, Periodo, ItCodigo, QtdePositivados)      VALUES              (@CodCanal,@CodRegiao,@CodArea,@CodSubCanal,@CodSetor,@Periodo,@ItCodigo,@QtdePositivados) ";        
this.dbAcess.addParam("@CodCanal" , this.CodCanal);
this.dbAcess.addParam("@CodRegiao" , this.CodRegiao);
this.dbAcess.addParam("@CodArea" , this.CodArea);
this.dbAcess.addParam("@CodSubCanal" , this.CodSubCanal);
this.dbAcess.addParam("@CodSetor" , this.CodSetor);
this.dbAcess.addParam("@Periodo" , Funcoes.getDataSqlN(this.Periodo));
this.dbAcess.addParam("@ItCodigo", this.ItCodigo);
this.dbAcess.addParam("@QtdePositivados" , this.QtdePositivados);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("DadosPositivacao.Incluir: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

public bool Modificar( string Banco )
{this.Erros.Clear();

if( !this.Validar( "mod" ,  Banco ) ){
return false;}
// Only the quantity changes; all seven key fields select the row, so Localizar must have found
// that same key first.
Sql = "UPDATE sop_dados_positivacao SET QtdePositivados=@QtdePositivados  WHERE CodCanal=@CodCanal AND CodRegiao=@CodRegiao AND CodArea=@CodArea AND CodSubCanal=@CodSubCanal  AND CodSetor=@CodSetor AND Periodo=@Periodo AND ItCodigo=@ItCodigo";        
this.dbAcess.addParam("@CodCanal" , this.CodCanal);
this.dbAcess.addParam("@CodRegiao" , this.CodRegiao);
this.dbAcess.addParam("@CodArea" , this.CodArea);
this.dbAcess.addParam("@CodSubCanal" , this.CodSubCanal);
this.dbAcess.addParam("@CodSetor" , this.CodSetor);
this.dbAcess.addParam("@Periodo" , this.Periodo);
this.dbAcess.addParam("@ItCodigo", this.ItCodigo);
this.dbAcess.addParam("@QtdePositivados" , this.QtdePositivados);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("DadosPositivacao.Modificar: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

public bool Excluir( string Banco
 )
{this.Erros.Clear();

if( !this.Validar( "del" ,  Banco ) ){
return false;}
// Validar has no "del" branch, so the delete runs without any existence check, and removing zero
// rows is not reported.
Sql = " DELETE FROM sop_dados_positivacao  WHERE  CodCanal=@CodCanal AND CodRegiao=@CodRegiao AND CodArea=@CodArea AND CodSubCanal=@CodSubCanal AND CodSetor=@CodSetor AND Periodo=@Periodo AND ItCodigo=@ItCodigo";        
this.dbAcess.addParam("@CodCanal" , this.CodCanal);
this.dbAcess.addParam("@CodRegiao" , this.CodRegiao);
this.dbAcess.addParam("@CodArea" , this.CodArea);
this.dbAcess.addParam("@CodSubCanal" , this.CodSubCanal);
this.dbAcess.addParam("@CodSetor" , this.CodSetor);
this.dbAcess.addParam("@Periodo" , Funcoes.getDataSqlN(this.Periodo));
this.dbAcess.addParam("@ItCodigo", this.ItCodigo);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("DadosPositivacao.Excluir: " + this.dbAcess.Erros[0].ToString());
return false;}
return true;}

/// <summary>
/// Only "add" and "mod" are checked; any other status is accepted without a query.
/// </summary>
private bool Validar( string Status , string Banco )
{this.Erros.Clear();

if( Status == "mod" ){
if( this.DsDadosPositivacao.Tables.Count == 0 ){
this.Erros.Add("DadosPositivacao.Validar: O Metodo Localizar deve ser executado antes do Modificar");
return false;}
if( DsDadosPositivacao.Tables[0].Rows.Count == 0 ){
this.Erros.Add("DadosPositivacao.Validar: UsuarMestre nao encontrado");
return false;}
}if( Status == "add" ){

System.Data.DataSet ds = new System.Data.DataSet();

// Every text value goes through Texto, so quotes are doubled and null becomes an empty string. The
// period is formatted by getDataSqlN, as in Incluir.
Sql = "SELECT CodCanal FROM sop_dados_positivacao  WHERE CodCanal='" + Texto(this.CodCanal) + "' and CodRegiao='" + Texto(this.CodRegiao) + "' and CodArea='" + Texto(this.CodArea) + "' and CodSubCanal='" + Texto(CodSubCanal) + "' and CodSetor='" + Texto(CodSetor) + "' and Periodo='" + this.Funcoes.getDataSqlN(Periodo) + "' and ItCodigo='" + Texto(this.ItCodigo) + "'";
// The statement's own syntax has no commas, so this replacement changes only the embedded values.
// For example, a CodSetor of "1,2" would be compared as '1.2'.
Sql = this.Sql.Replace(",", ".");
ds = dbAcess.execSql(Sql , Banco );
if (this.dbAcess.Erros.Count > 0){
this.Erros.AddRange(dbAcess.Erros);
return false;}
if( ds.Tables[0].Rows.Count > 0 ){
this.Erros.Add("DadosPositivacao.Validar: DadosPositivacao ja cadastrado");
return false;}
}

return true;}

        /// <summary>
        /// Builds the same filter as Localizar from the current properties and returns the dataset
        /// without checking for rows; null means the query failed. It also replaces
        /// DsDadosPositivacao, which Validar("mod") reads.
        /// </summary>
        public System.Data.DataSet Pesquisa( string codUsuario, string codEmailLocal, string Banco
 ){
this.Erros.Clear();

Sql = "SELECT CodCanal, CodRegiao, CodArea, CodSubCanal, CodSetor, Periodo, ItCodigo, QtdePositivados FROM "
    + " sop_dados_positivacao  WHERE CodCanal='" + Texto(CodCanal) + "' and CodRegiao='" + Texto(CodRegiao) + "' and CodArea='" + Texto(this.CodArea) + "' and CodSubCanal='" 
   + Texto(this.CodSubCanal) + "' and CodSetor='" + Texto(CodSetor) + "' and Periodo='" + this.Funcoes.getDataSqlN(Periodo) + "' and ItCodigo='" + Texto(this.ItCodigo) + "'";
this.DsDadosPositivacao = this.dbAcess.execSql(Sql , Banco );
if(this.dbAcess.Erros.Count > 0){
this.Erros.Add("DadosPositivacao.Pesquisar: " + this.dbAcess.Erros[0].ToString());
return null;}
return this.DsDadosPositivacao;
}
public bool Localizar(  string Banco
 ){

// The reset stops a row from an earlier lookup from satisfying Validar("mod") after a failed
// query.
this.DsDadosPositivacao = new System.Data.DataSet();
this.Erros.Clear();

Sql = "SELECT CodCanal, CodRegiao, CodArea, CodSubCanal, CodSetor, Periodo, ItCodigo, QtdePositivados FROM "
    + " sop_dados_positivacao  WHERE CodCanal='" + Texto(CodCanal) + "' and CodRegiao='" + Texto(CodRegiao) + "' and CodArea='" + Texto(this.CodArea) + "' and CodSubCanal='" 
   + Texto(this.CodSubCanal) + "' and CodSetor='" + Texto(CodSetor) + "' and Periodo='" + this.Funcoes.getDataSqlN(Periodo) + "' and ItCodigo='" + Texto(this.ItCodigo) + "'";
this.DsDadosPositivacao = this.dbAcess.execSql(Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("DadosPositivacao.Localizar: " + this.dbAcess.Erros[0].ToString());
return false;}
// Success here means only that a matching row exists; the properties keep the values the caller or
// IncluiDados set.
if( !this.CarregaAtributos() ){
return false;}
return true;}

        public bool IncluiDados(System.Data.DataRow drDados, string Banco
 )
{
bool Existe = false;

        // All fields are parsed first, so a short or malformed line returns false.
        try
        {
            // Dados layout by zero-based position: 0-3 channel, 4-7 region, 8-11 area, 12-15
            // subchannel, 16-19 sector, 20-35 item, 36-45 period, 46-58 quantity. A line therefore
            // needs at least 59 characters. Each slice is trimmed, so "  12" becomes "12".
            this.CodCanal = Funcoes.getString(drDados["Dados"].ToString().Substring(0, 4).Trim());

            this.CodRegiao = Funcoes.getString(drDados["Dados"].ToString().Substring(4, 4).Trim());

            this.CodArea = Funcoes.getString(drDados["Dados"].ToString().Substring(8, 4).Trim());

            this.CodSubCanal = Funcoes.getString(drDados["Dados"].ToString().Substring(12, 4).Trim());

            this.CodSetor = Funcoes.getString(drDados["Dados"].ToString().Substring(16, 4).Trim());

            this.ItCodigo = Funcoes.getString(drDados["Dados"].ToString().Substring(20, 16).Trim());

            // The period is a 10-character text converted by convData; if convData throws, the
            // catch below turns that into a false result.
            this.Periodo = Funcoes.convData(drDados["Dados"].ToString().Substring(36, 10).Trim());

            this.QtdePositivados = Funcoes.getDec(drDados["Dados"].ToString().Substring(46, 13).Trim());
        }
        catch (Exception e)
        {
            this.Erro.Clear();
            this.Erro.Add("DadosPositivacao.IncluiDados: " + e.Message.ToString());
            return false;
        }


// Deletion happens before any lookup, using all seven parsed key fields.
if( drDados["Operacao"].ToString() == "D" ){
if( !this.Excluir( Banco
 ) ){
return false;}
return true;}
if( this.Localizar(  Banco
 ) ){
Existe = true;}

// Because Localizar does not reload values, the parsed QtdePositivados is the value that Incluir
// or Modificar writes.
if( Existe == false ){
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

        public string CodCanal
        {
            set { _CodCanal = value; }
            get { return _CodCanal; }
        }
            
        public string CodRegiao
        {
            set { _CodRegiao = value; }
            get { return _CodRegiao; }
        }
        public string CodArea
        {
            set { _CodArea = value; }
            get { return _CodArea; }
        }
        public string CodSubCanal
        {
            set { _CodSubCanal = value; }
            get { return _CodSubCanal; }
        }
        public string CodSetor
        {
            set { _CodSetor = value; }
            get { return _CodSetor; }
        }
        public string ItCodigo
        {
            set { _ItCodigo = value; }
            get { return _ItCodigo; }
        }

        public System.DateTime Periodo
        {
            set { _Periodo = value; }
            get { return _Periodo; }
        }

        public decimal QtdePositivados
        {
            set { _QtdePositivados = value; }
            get { return _QtdePositivados; }
        }
        public System.Collections.ArrayList Erro
        {
            set { Erros = value; }
            get { return Erros; }
        }
    #endregion
    #region Metodos privados
        /// <summary>
        /// Only checks for an empty result. Both empty cases give the same message, which Incluir
        /// later clears.
        /// </summary>
        private bool CarregaAtributos()
        {
             if( this.DsDadosPositivacao.Tables.Count == 0 ){
                    this.Erros.Add("DadosPositivacao.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

            if( DsDadosPositivacao.Tables[0].Rows.Count == 0 ){
                    this.Erros.Add("DadosPositivacao.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

            return true;
        }

        /// <summary>
        /// Doubles single quotes for values embedded in SQL text, for example "D'OR" becomes
        /// "D''OR". Null becomes an empty string, so the filter compares against ''.
        /// </summary>
        private string Texto(string valor)
        {
            if (valor == null)
                return "";
            return valor.Replace("'", "''");
        }

        #endregion
    }
}
