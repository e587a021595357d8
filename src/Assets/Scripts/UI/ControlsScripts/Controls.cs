//What the on-screen controls show (E_ChangeControls)
public enum Controls
{
    CONTROLS_ON,
    CONTROLS_OFF,
    SPECIAL_FORM_ON,
    SPECIAL_FORMS_OFF
}
