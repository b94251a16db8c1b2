/*
 * Records item codes paired with a validity date in two stores: the local
 * ldp_ld_item_nao_trava_meta table through dbAcess, and pub.[ld-item-nao-trava-meta] through a
 * DbAcessoProgress connection opened for "ems2espe". Incluir and Excluir first write the local
 * table and then repeat the change in the second store. If the local step fails, the second one
 * never runs. If the second step fails, the local change stays in place and the method returns
 * false. Localizar, Pesquisa and Validar read only the local table. Errors collect in the shared
 * Erros list, which each public call clears first.
 */
using System;



namespace Tabelas
{
    public class LdItemNaoTravaMeta
    {
#region Atributos

        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Filled by Localizar or Pesquisa and read by Validar("mod").
        /// </summary>
        private System.Data.DataSet DsLdItemNaoTravaMeta = new System.Data.DataSet();
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        private System.DateTime _DtValidade;
        private string _ItCodigo = "";
#endregion

#region Metodos

public bool Incluir( string Banco )
{this.Erros.Clear();
dba.DbAcessoProgress dbAcessProgress;
if( !this.Validar( "add" ,  Banco ) ){
return false;}
Sql = "INSERT INTO ldp_ld_item_nao_trava_meta (DtValidade,ItCodigo)      VALUES                 (@DtValidade,@ItCodigo) ";        
this.dbAcess.addParam("@DtValidade" , this.DtValidade);
this.dbAcess.addParam("@ItCodigo" , this.ItCodigo);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Incluir: " + this.dbAcess.Erros[0].ToString());
return false;}

// A new connection object is created on each call, only after the local insert succeeded.
dbAcessProgress = new dba.DbAcessoProgress("ems2espe" , false,true , Banco);
// Unlike the local insert, values here are embedded as text: the item code through Texto and the
// date through getDataSql.
this.Sql = "INSERT INTO pub.[ld-item-nao-trava-meta] ([it-codigo],[dt-validade])  VALUES ('" + this.Texto(this.ItCodigo) + "','" + this.Funcoes.getDataSql(this.DtValidade) + "' )";
dbAcessProgress.Update(this.Sql, "ems2espe" , Banco);
if (dbAcessProgress.Erro.Count > 0)
{
    // Uses a different prefix from the local step.
    this.Erros.Add("ItensMetaNaoValida.Incluir: " + dbAcessProgress.Erro[0].ToString());
    return false;
}

return true;}

public bool Excluir( string Banco
 )
{this.Erros.Clear();
dba.DbAcessoProgress dbAcessProgress;
if( !this.Validar( "del" ,  Banco ) ){
return false;}
// Validar("del") always passes, so the local delete runs even when no row matches.
Sql = " DELETE FROM ldp_ld_item_nao_trava_meta  WHERE DtValidade=@DtValidade AND ItCodigo=@ItCodigo " ;        
this.dbAcess.addParam("@DtValidade" , this.DtValidade);
this.dbAcess.addParam("@ItCodigo" , this.ItCodigo);
this.dbAcess.execQueryUpdate( this.Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Excluir: " + this.dbAcess.Erros[0].ToString());
return false;}

dbAcessProgress = new dba.DbAcessoProgress("ems2espe" , false,true , Banco);
// Matches the second-store row on the same item and date pair as the local delete, using the
// getDataSql date text.
this.Sql = "DELETE FROM pub.[ld-item-nao-trava-meta]  WHERE [it-codigo] = '" + this.Texto(this.ItCodigo) + "' AND [dt-validade] = '" + this.Funcoes.getDataSql(this.DtValidade) + "'";
dbAcessProgress.Update(this.Sql, "ems2espe", Banco);
if (dbAcessProgress.Erro.Count > 0)
{
    this.Erros.Add("ItensMetaNaoValida.Excluir: " + dbAcessProgress.Erro[0].ToString());
    return false;
}

return true;}

/// <summary>
/// "add" rejects a date and item pair that is already stored locally. Excluir's "del" status is not
/// checked at all.
/// </summary>
private bool Validar( string Status , string Banco )
{this.Erros.Clear();

if( Status == "mod" ){
if( this.DsLdItemNaoTravaMeta.Tables.Count == 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Validar: O Metodo Localizar deve ser executado antes do Modificar");
return false;}
if( DsLdItemNaoTravaMeta.Tables[0].Rows.Count == 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Validar: LdItemNaoTravaMeta nao encontrado");
return false;}
}if( Status == "add" ){

System.Data.DataSet ds = new System.Data.DataSet();

// The date text here comes from getDataSqlN, while the second store's statements use getDataSql.
Sql = "SELECT DtValidade,ItCodigo FROM ldp_ld_item_nao_trava_meta  WHERE DtValidade='" + this.Funcoes.getDataSqlN(this.DtValidade) + "'  AND ItCodigo='" + this.Texto(this.ItCodigo) + "' " ;
ds = dbAcess.execSql(Sql , Banco );
if (this.dbAcess.Erros.Count > 0){
this.Erros.AddRange(dbAcess.Erros);
return false;}
if( ds.Tables[0].Rows.Count > 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Validar: LdItemNaoTravaMeta ja cadastrado");
return false;}
}

return true;}

        /// <summary>
        /// Filters on the arguments rather than the properties, and replaces the dataset that
        /// Validar("mod") checks.
        /// </summary>
        public System.Data.DataSet Pesquisa( System.DateTime dtValidade, string itCodigo, string Banco
 ){
this.Erros.Clear();

Sql = "SELECT DtValidade,ItCodigo FROM ldp_ld_item_nao_trava_meta  WHERE DtValidade='" + this.Funcoes.getDataSqlN(dtValidade) + "'  AND ItCodigo='" + this.Texto(itCodigo) + "' " ;
this.DsLdItemNaoTravaMeta = this.dbAcess.execSql(Sql , Banco );
if(this.dbAcess.Erros.Count > 0){
this.Erros.Add("LdItemNaoTravaMeta.Pesquisar: " + this.dbAcess.Erros[0].ToString());
return null;}
return this.DsLdItemNaoTravaMeta;
}
public bool Localizar(  string Banco
 ){

this.DsLdItemNaoTravaMeta = new System.Data.DataSet();
this.Erros.Clear();

Sql = "SELECT DtValidade,ItCodigo FROM ldp_ld_item_nao_trava_meta  WHERE DtValidade='" + this.Funcoes.getDataSqlN(this.DtValidade) + "'  AND ItCodigo='" + this.Texto(this.ItCodigo) + "' " ;
this.DsLdItemNaoTravaMeta = this.dbAcess.execSql(Sql , Banco );
if( this.dbAcess.Erros.Count > 0 ){
this.Erros.Add("LdItemNaoTravaMeta.Localizar: " + this.dbAcess.Erros[0].ToString());
return false;}
// Returns false with a not-found message when no local row matches; the properties are not
// changed.
if( !this.CarregaAtributos() ){
return false;}
return true;}




#endregion

#region Propriedades

        public string ItCodigo
        {
            set { _ItCodigo = value; }
            get { return _ItCodigo; }
        }

        public System.DateTime DtValidade
        {
            set { _DtValidade = value; }
            get { return _DtValidade; }
        }
        public System.Collections.ArrayList Erro
        {
            set { Erros = value; }
            get { return Erros; }
        }
    #endregion
    #region Metodos privados
        private bool CarregaAtributos()
        {
             if( this.DsLdItemNaoTravaMeta.Tables.Count == 0 ){
                    this.Erros.Add("LdItemNaoTravaMeta.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

            if( DsLdItemNaoTravaMeta.Tables[0].Rows.Count == 0 ){
                    this.Erros.Add("LdItemNaoTravaMeta.CarregaAtributos: Nenhum registro foi encontrado");
                    return false;}

            return true;
        }

        /// <summary>
        /// Null becomes an empty string, and each single quote is doubled so that an item code such
        /// as A'1 stays inside its SQL literal.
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
